using System;

namespace MellaRa.RallaLix
{
    [Serializable]
    public enum StateEnum
    {
        /// <summary>
        /// Explicit values keep each member's number fixed even if members are reordered.
        /// </summary>
        ToDo = 0,
        InProgress = 1,
        Done = 2
    }
}
