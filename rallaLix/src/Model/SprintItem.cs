/*
 * Flattens a sprint into display strings for one row of a project's sprint list, using "-" where a
 * value is missing.
 */
using System;

namespace MellaRa.RallaLix.Model {

    public class SprintItem {
        public String Id { get; set; }

        public String Name { get; set; }

        public String Points { get; set; }

        public String PointsPerDay { get; set; }

        public String Progress { get; set; }

        public SprintItem(TreeSprint sprint) {
            SprintDto s = sprint.Sprint;
            Id = s.Id;
            Name = s.Name;
            Points = (s.Points.HasValue) ? s.Points.Value.ToString() : "-";
            // PointsDone 6 and AvailableHours 16 give 8.0 * 6 / 16 = "3.00"; zero or missing hours
            // give "-".
            PointsPerDay = (s.AvailableHours.HasValue && s.PointsDone.HasValue && s.AvailableHours.Value != 0) ? ((8.0 * s.PointsDone.Value / s.AvailableHours.Value).ToString("F2")) : "-";
            Progress = ProgressIcon.Get(s.State, s.Progress);
        }

    }
}
