/*
 * Exposes a sprint's burndown data to a chart view and decides whether the chart or a placeholder
 * is shown. hasChartData is the one test behind LastInput, ChartVisibility and
 * PlaceHolderVisibility, so the two visibilities are always opposite. DaysGone is an editable
 * offset, checked against the days that have no result yet.
 */
namespace MellaRa.RallaLix.Model
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    using MellaRa.RallaLix.Tree;

    public class Burndown : BaseItem
    {
        private int offset;

        public Burndown(TreeSprint dto)
        {
            this.Data = dto.Burndown;
        }

        private bool hasChartData()
        {
            List<int> l = new List<int>(this.Data.Results);

            // The chart needs positive days and hours, at least one result, a last input day, and
            // no more results than days; e.g. 10 days with 11 results fails the test.
            return this.Data.Days > 0 && this.Data.Hours > 0 && l.Count > 0 && this.Data.LastDay != null && l.Count <= this.Data.Days;
        }

        public string LastInput
        {
            get
            {
                if (!this.hasChartData())
                {
                    return "No data available";
                }

                return TxtConverter.FromNullableDate(this.Data.LastDay);
            }
        }

        public BurndownDto Data { get; private set; }

        public Visibility ChartVisibility
        {
            get
            {
                return this.hasChartData() ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility PlaceHolderVisibility
        {
            get
            {
                return this.hasChartData() ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public int Offset
        {
            get
            {
                return this.offset;
            }
        }

        public string DaysGone
        {
            get
            {
                return TxtConverter.FromInt(this.offset);
            }

            set
            {
                int d = TxtConverter.ToInt(value);
                if (d < 0)
                {
                    throw new ArgumentException();
                }

                // The offset may run from 0 up to the number of days not yet covered by results;
                // with 10 days and 4 results, 6 is the largest accepted value and 7 throws.
                int done = new List<int>(this.Data.Results).Count;
                if (d > this.Data.Days - done)
                {
                    throw new ArgumentException();
                }

                this.offset = d;
                this.OnPropertyChanged("DaysGone");
            }
        }
    }
}
