// Stands in for the phone's touch input (System.Windows.Input).
namespace System.Windows.Input
{
    public class ManipulationCompletedEventArgs : RoutedEventArgs
    {
    }
}
