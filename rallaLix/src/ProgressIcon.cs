namespace MellaRa.RallaLix
{
    /// <summary>
    /// Icon for a state and a progress of 0..100: empty for no state or To Do, a quarter step
    /// while in progress, full when done.
    /// </summary>
    public static class ProgressIcon
    {
        public static string Get(StateEnum? state, int progress)
        {
            if (state == StateEnum.Done) return "/Images/Progress/100.png";
            if (state != StateEnum.InProgress) return "/Images/Progress/0.png";
            if (progress < 50) return "/Images/Progress/25.png";
            if (progress < 75) return "/Images/Progress/50.png";
            return "/Images/Progress/75.png";
        }
    }
}
