namespace NativeDialogModes
{
    /// <summary>
    /// Modes available to show native dialogs to the user.
    /// </summary>
    public enum eModes
    {
        /// <summary>
        /// WEBVIEW_DIALOG_MODE is 0, the default when no mode is set.
        /// </summary>
        WEBVIEW_DIALOG_MODE,
        FAST_APP_SWITCH_SHARE_DIALOG
    };
}
