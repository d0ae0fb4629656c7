// Engine stand-in: the Android status-bar helper the scripts use (a device feature), keeping its two values.
namespace AndroidNative
{
    public static class AndroidStatusBar
    {
        public enum States
        {
            Unknown,
            Visible,
            VisibleOverContent,
            TranslucentOverContent,
            Hidden,
        }

        public static States statusBarState { get; set; }

        public static bool dimmed { get; set; }
    }
}
