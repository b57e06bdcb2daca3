/*
 * One run in the plan: its distance, a description and whether it is done. Each is a data member,
 * so the day is stored with the view model, and each setter raises PropertyChanged, so bindings
 * and MainViewModel see the change.
 */
namespace PivotApp1
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Runtime.Serialization;
    using System.ComponentModel;

    /// <summary>
    /// MODEL
    /// Represents one training day of the plan.
    /// </summary>
    [DataContract]
    public class TrainingDayModel : INotifyPropertyChanged
    {
        private int _distance;
        [DataMember]
        public int Distance
        {
            get
            {
                return _distance;
            }
            set
            {
                _distance = value;

                // Notifies on every assignment, even when the value is unchanged.
                NotifyPropertyChanged("Distance");
            }
        }

        private string _description;
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (value != _description)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        private bool _finished;
        [DataMember]
        public bool Finished
        {
            get { return _finished; }
            set
            {

                // Raises "Finished" on every assignment, even one that repeats the current value;
                // MainViewModel listens for this name and moves the distance between the summary
                // totals according to the new value.
                _finished = value;
                NotifyPropertyChanged("Finished");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        // Used to notify Silverlight that a property has changed.
        private void NotifyPropertyChanged(string propertyName)
        {

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
