namespace EasyEmailClient
{
    /// <summary>
    /// Win32 message values used by the controls.
    /// </summary>
    public static class CS_Win32
    {
        /// <summary>
        /// TCM_ADJUSTRECT (TCM_FIRST 0x1300 + 40): asks a tab control for its display area.
        /// </summary>
        public const int TCM_ADJUSTRECT = 0x1328;
    }
}
