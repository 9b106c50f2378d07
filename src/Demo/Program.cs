namespace Demo
{
    /// <summary>
    /// Editing modes offered to the user; None means no tool is active.
    /// </summary>
    internal enum HandleMode
    {
        YinZhang = 0,
        MoShuBang = 1,
        DrawBorder = 2,
        DrawBackgroud = 3,
        DrawBorderAuto = 4,
        None = 5
    }
}
