namespace MellaRa.RallaLix
{
    using System.ComponentModel;

    /// <summary>
    /// Base of the view models: tells the bindings which property changed.
    /// </summary>
    public class BaseItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
