namespace MellaRa.RallaLix
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Burndown chart: the ideal line from all hours to none over the working days, and the hours
    /// left after each day with a result, kept flat for the days gone since.
    /// </summary>
    public class Chart : FrameworkElement
    {
        private const double Gap = 20;

        private BurndownDto data = null;
        private int offset = 0;

        /// <summary>
        /// Drawn on the next render, since the chart may still be collapsed when called.
        /// </summary>
        public void DrawChart(BurndownDto theData, int theOffset)
        {
            this.data = theData;
            this.offset = theOffset;
            this.InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (this.data == null || this.data.Days <= 0 || this.data.Hours <= 0) return;
            double width = this.ActualWidth - 2 * Gap;
            double height = this.ActualHeight - 2 * Gap;
            if (width <= 0 || height <= 0) return;

            double dayStep = width / this.data.Days;
            double hourStep = height / this.data.Hours;
            Pen axis = new Pen(Brushes.Black, 1);
            Pen ideal = new Pen(Brushes.Gray, 1);
            Pen actual = new Pen(Brushes.Blue, 2);

            dc.DrawLine(axis, new Point(Gap, Gap), new Point(Gap, Gap + height));
            dc.DrawLine(axis, new Point(Gap, Gap + height), new Point(Gap + width, Gap + height));
            dc.DrawLine(ideal, new Point(Gap, Gap), new Point(Gap + width, Gap + height));

            // Results hold the hours done up to each day, so the hours left are Hours minus them.
            Point last = new Point(Gap, Gap);
            int day = 0;
            foreach (int done in this.data.Results ?? new int[0])
            {
                day++;
                Point next = new Point(Gap + day * dayStep, Gap + done * hourStep);
                dc.DrawLine(actual, last, next);
                last = next;
            }
            if (this.offset > 0)
            {
                dc.DrawLine(actual, last, new Point(Gap + (day + this.offset) * dayStep, last.Y));
            }
        }
    }
}
