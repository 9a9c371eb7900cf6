// Stand-in for the Windows 7 Sensor API wrapper (Windows7.Sensors): one accelerometer whose
// reading "x y z" in g is STUBS_STATE/accelerometer; DataUpdated fires when it changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Stubs;
using Windows7.DesktopIntegration.Interop;

namespace Windows7.DesktopIntegration.Interop
{
    public struct PropertyKey
    {
        public PropertyKey(Guid formatId, int propertyId) { FormatId = formatId; PropertyId = propertyId; }
        public Guid FormatId;
        public int PropertyId;

        public static bool operator ==(PropertyKey a, PropertyKey b) { return a.FormatId == b.FormatId && a.PropertyId == b.PropertyId; }
        public static bool operator !=(PropertyKey a, PropertyKey b) { return !(a == b); }
        public override bool Equals(object o) { return o is PropertyKey && this == (PropertyKey)o; }
        public override int GetHashCode() { return FormatId.GetHashCode() ^ PropertyId; }
    }
}

namespace Windows7.Sensors
{
    public static class SensorPropertyKeys
    {
        static readonly Guid Motion = new Guid("3f8a69a2-07c5-4e48-a965-cd797aab56d5");
        public static readonly PropertyKey SENSOR_DATA_TYPE_ACCELERATION_X_G = new PropertyKey(Motion, 2);
        public static readonly PropertyKey SENSOR_DATA_TYPE_ACCELERATION_Y_G = new PropertyKey(Motion, 3);
        public static readonly PropertyKey SENSOR_DATA_TYPE_ACCELERATION_Z_G = new PropertyKey(Motion, 4);
    }

    public delegate void SensorDataUpdatedEventHandler(Sensor sensor, SensorDataReport newData);

    public class SensorDataReport
    {
        readonly IDictionary<PropertyKey, object> fields;
        internal SensorDataReport(IDictionary<PropertyKey, object> fields) { this.fields = fields; }
        public IDictionary<PropertyKey, object> GetDataFields() { return fields; }
    }

    public class Sensor
    {
        public static readonly Guid AccelerometerType = new Guid("c2fb0f5f-e2d2-4c78-bcd0-352a9582819d");
        SensorDataUpdatedEventHandler updated;
        Timer watch;
        string seen;

        public Guid TypeID { get { return AccelerometerType; } }

        public event SensorDataUpdatedEventHandler DataUpdated
        {
            add
            {
                updated += value;
                // Readings here come from reading the accelerometer state file every 100 ms on a
                // timer thread, firing only when its first line changes to three numbers; the real
                // Sensor is driven by the sensor platform's events.
                if (watch == null) watch = new Timer(Poll, null, 0, 100);
            }
            remove { updated -= value; }
        }

        void Poll(object state)
        {
            string[] lines = StubState.Lines("accelerometer");
            string now = lines.Length > 0 ? lines[0].Trim() : "";
            if (now == seen) return;
            seen = now;
            string[] xyz = now.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (xyz.Length < 3) return;
            var fields = new Dictionary<PropertyKey, object>();
            PropertyKey[] keys = { SensorPropertyKeys.SENSOR_DATA_TYPE_ACCELERATION_X_G, SensorPropertyKeys.SENSOR_DATA_TYPE_ACCELERATION_Y_G, SensorPropertyKeys.SENSOR_DATA_TYPE_ACCELERATION_Z_G };
            for (int i = 0; i < 3; i++)
                fields[keys[i]] = double.Parse(xyz[i], CultureInfo.InvariantCulture);
            SensorDataUpdatedEventHandler handler = updated;
            if (handler != null) handler(this, new SensorDataReport(fields));
        }
    }

    public static class SensorManager
    {
        static readonly Sensor accelerometer = new Sensor();
        /// <summary>
        /// This always returns the same single accelerometer, unlike the real SensorManager, which
        /// lists the sensors the machine has.
        /// </summary>
        public static Sensor[] GetAllSensors() { return new[] { accelerometer }; }
    }
}
