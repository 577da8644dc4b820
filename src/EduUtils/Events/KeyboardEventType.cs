namespace EduUtils.Events
{
    public enum KeyboardEventType
    {
        /// <summary>The frame the key goes down.</summary>
        DOWN,
        /// <summary>Each frame the key is held.</summary>
        PRESSED
    }
}
