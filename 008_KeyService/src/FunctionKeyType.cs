namespace Key_Service
{
    enum FunctionKeyType
    {
        /// <summary>
        /// 沒有任何設定值
        /// </summary>
        NONE = 0,
        /// <summary>
        /// 鍵盤系統代碼(system virtual key code)
        /// </summary>
        VK_CODE = 1,
        /// <summary>
        /// 程式執行檔的名稱連同路徑
        /// </summary>
        PROGRAM = 2,
        /// <summary>
        /// 一段字串或是文字
        /// </summary>
        TEXT = 3,
        /// <summary>
        /// Stored as integer codes in settings, so existing values must keep their numbers.
        /// </summary>
        CAMERA = 4
    }
}
