/*
 * Holds a sixteen-week running plan, with one observable collection of training days per week,
 * plus a summary of miles done and left. LoadData builds the plan from a fixed table of distances,
 * sets the summary's remaining total, and subscribes to every day it creates, so marking a day
 * finished moves its distance between the two totals. App stores and restores the whole object as
 * a data contract under the "v1Model" setting. Event subscriptions are not data members, so
 * setupDayNotifier has to reconnect the days to the summary after a restore.
 */
namespace PivotApp1
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Runtime.Serialization;


    [DataContract]
    public class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts every week empty and the summary at zero, and LoadData fills them; an instance
        /// rebuilt by the data contract serializer takes these values from the stored data instead.
        /// </summary>
        public MainViewModel()
        {
            this.Week1 = new ObservableCollection<TrainingDayModel>();
            this.Week2 = new ObservableCollection<TrainingDayModel>();
            this.Week3 = new ObservableCollection<TrainingDayModel>();
            this.Week4 = new ObservableCollection<TrainingDayModel>();
            this.Week5 = new ObservableCollection<TrainingDayModel>();
            this.Week6 = new ObservableCollection<TrainingDayModel>();
            this.Week7 = new ObservableCollection<TrainingDayModel>();
            this.Week8 = new ObservableCollection<TrainingDayModel>();
            this.Week9 = new ObservableCollection<TrainingDayModel>();
            this.Week10 = new ObservableCollection<TrainingDayModel>();
            this.Week11 = new ObservableCollection<TrainingDayModel>();
            this.Week12 = new ObservableCollection<TrainingDayModel>();
            this.Week13 = new ObservableCollection<TrainingDayModel>();
            this.Week14 = new ObservableCollection<TrainingDayModel>();
            this.Week15 = new ObservableCollection<TrainingDayModel>();
            this.Week16 = new ObservableCollection<TrainingDayModel>();
            this.TrainingSummary = new TrainingSummaryModel();
        }

        // The training days of each week.
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week1 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week2 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week3 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week4 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week5 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week6 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week7 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week8 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week9 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week10 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week11 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week12 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week13 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week14 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week15 { get; set; }
        [DataMember]
        public ObservableCollection<TrainingDayModel> Week16 { get; set; }

        [DataMember]
        public TrainingSummaryModel TrainingSummary { get; set; }

        /// <summary>
        /// Set only at the end of LoadData and stored with everything else, so a restored model
        /// reports true and App rewires the day handlers instead of reloading.
        /// </summary>
        [DataMember]
        public bool IsDataLoaded
        {
            get;
            set;
        }

        /// <summary>
        /// Fills the weeks with the training days of the plan.
        /// </summary>
        public void LoadData()
        {

            // Miles for four runs in each of the sixteen weeks, one row per week, read as [week,
            // run].
            int[,] trainingDistances = new int[,] { 
                                                    { 3, 4, 3, 5 },
                                                    { 3, 4, 3, 6 },
                                                    { 3, 4, 3, 7 },
                                                    { 3, 5, 3, 8 },
                                                    { 3, 5, 3, 10 },
                                                    { 4, 5, 4, 11 },
                                                    { 4, 6, 4, 12 },
                                                    { 4, 6, 4, 14 },
                                                    { 4, 7, 4, 16 },
                                                    { 5, 8, 5, 16 },
                                                    { 5, 8, 5, 16 },
                                                    { 5, 8, 5, 18 },
                                                    { 5, 8, 5, 18 },
                                                    { 5, 8, 5, 9 },
                                                    { 3, 5, 3, 8 },
                                                    { 3, 3, 3, 26 } 
                                                  };


            // Sums every cell of the table; the row totals 15 + 16 + 17 + ... + 35 come to 418
            // miles, which become the remaining total.
            int totalMiles = 0;

            // The array holds the same collection objects as the sixteen properties, so adding a
            // day to currentWeek fills the matching WeekN property.
            ObservableCollection<TrainingDayModel>[] weekCollection = { Week1, Week2, Week3, Week4, Week5, Week6, Week7, Week8, Week9, Week10, Week11, Week12, Week13, Week14, Week15, Week16 };

            ObservableCollection<TrainingDayModel> currentWeek = weekCollection[0];

            for (int outerIter = 0; outerIter < 16; outerIter++)
            {   
                currentWeek = weekCollection[outerIter];
 
                for (int innerIter = 0; innerIter < 4; innerIter++)
                {

                    int trainingLength = trainingDistances[outerIter,innerIter];

                    totalMiles += trainingLength;

                    // For example, the first run of week 1 gets Distance 3 and Description "Run 3
                    // miles."; the subscription below ties its Finished flag to the summary.
                    TrainingDayModel day = new TrainingDayModel { Distance = trainingLength, Description = "Run "+trainingLength+" miles." };

                    day.PropertyChanged += new PropertyChangedEventHandler(day_PropertyChanged);
                    currentWeek.Add(day);
                }
            }

            // Assigns rather than adds, so the remaining total becomes the full table sum whatever
            // it held before; completed miles are left as they are.
            this.TrainingSummary.TotalMilesRemaining = totalMiles;

            this.IsDataLoaded = true;
        }

        /// <summary>
        /// Attaches day_PropertyChanged to every day in all sixteen weeks; App calls this on launch
        /// or activation when the model already holds data, as after a restore. Each call adds one
        /// more subscription per day.
        /// </summary>
        public void setupDayNotifier()
        {

            ObservableCollection<TrainingDayModel>[] weekCollection = { Week1, Week2, Week3, Week4, Week5, Week6, Week7, Week8, Week9, Week10, Week11, Week12, Week13, Week14, Week15, Week16 };

            foreach (ObservableCollection<TrainingDayModel> currentWeek in weekCollection)
            {
               
                foreach (TrainingDayModel day in currentWeek)
                {
                    day.PropertyChanged += new PropertyChangedEventHandler(day_PropertyChanged);
                }
            }
            
        }

        /// <summary>
        /// Reacts only to Finished: a day turning finished moves its distance from remaining to
        /// completed, and turning unfinished moves it back. With 418 left, finishing a 5-mile day
        /// gives 5 completed and 413 remaining.
        /// </summary>
        void day_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null)
            {
                TrainingDayModel sendingDay = (TrainingDayModel)sender;
                if (e.PropertyName == "Finished")
                {    
                    if (sendingDay.Finished)
                    {
                        this.TrainingSummary.TotalMilesCompleted += sendingDay.Distance;
                        this.TrainingSummary.TotalMilesRemaining -= sendingDay.Distance;
                    }
                    else
                    {
                        this.TrainingSummary.TotalMilesCompleted -= sendingDay.Distance;
                        this.TrainingSummary.TotalMilesRemaining += sendingDay.Distance;
                    }
                    
                }
            }
        }

        /// <summary>
        /// Raised through the helper below for a named property, and only when a handler is
        /// attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        // Used to notify the App that a property has changed.
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
