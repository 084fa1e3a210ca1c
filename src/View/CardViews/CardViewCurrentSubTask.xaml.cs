using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyProgress.View.CardViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardViewCurrentSubTask : ContentView
    {
        /// <summary>
        /// BindingContext must supply Name, Status and Color; a current subtask has no edit or
        /// delete icons.
        /// </summary>
        public CardViewCurrentSubTask()
        {
            InitializeComponent();
        }
    }
}
