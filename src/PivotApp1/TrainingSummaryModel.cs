/*
 * Tracks miles completed and miles remaining as stored integers and exposes each as display text
 * built when read. Setting either total also raises a notification for its text property, so
 * labels bound to the text refresh along with the number.
 */
namespace PivotApp1
{

    using System.Runtime.Serialization;
    using System.ComponentModel;


    [DataContract]
    public class TrainingSummaryModel : INotifyPropertyChanged
    {
        private int _totalMilesCompleted;
        [DataMember]
        public int TotalMilesCompleted
        {
            get
            {
                return _totalMilesCompleted;
            }
            set
            {
                _totalMilesCompleted = value;

                // The assigned value is discarded: the string setter only raises its notification,
                // and the getter builds the text from the field, so 5 completed reads "Miles Done:
                // 5".
                this.TotalMilesCompletedString = "blah";

                NotifyPropertyChanged("TotalMilesCompleted");
            }
        }

        private int _totalMilesRemaining;
        [DataMember]
        public int TotalMilesRemaining
        {
            get
            {
                return _totalMilesRemaining;
            }
            set
            {
                _totalMilesRemaining = value;

                this.TotalMilesRemainingString = "blah";

                NotifyPropertyChanged("TotalMilesRemaining");
            }
        }

        /// <summary>
        /// Not a data member, so it is never stored; after a restore it is rebuilt from
        /// _totalMilesRemaining, so 413 gives "Miles Left: 413".
        /// </summary>
        public string TotalMilesRemainingString
        {
            get
            {
               
                return "Miles Left: "+_totalMilesRemaining;


            }
            set
            {
                NotifyPropertyChanged("TotalMilesRemainingString");
            }
        }

        public string TotalMilesCompletedString
        {
            get
            {

                return "Miles Done: "+ _totalMilesCompleted;
            }
            set
            {
                NotifyPropertyChanged("TotalMilesCompletedString");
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
