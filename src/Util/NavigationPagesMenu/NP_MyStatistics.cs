using MyProgress.View;
using Xamarin.Forms;

namespace MyProgress.Util.NavigationPagesMenu
{
    /// <summary>
    /// Class for return NavigationPage type, provide by ChartPage and ToolBarItems for manager the presentation of charts
    /// </summary>
    public class NP_MyStatistics
    {
        /// <summary>
        /// Builds a new page on each call, and every toolbar item only broadcasts a string, so the
        /// charts page must subscribe to "Charts" to react.
        /// </summary>
        public NavigationPage GetPage()
        {
            NavigationPage page = new NavigationPage(new ChartsPage() { Title = "Minhas Estatísticas" });

            //Events that listed all subtasks completed in the last four days
            var toolBarItemDays = new ToolbarItem
            {
                Text = "Últimos 4 dias",
                Order = ToolbarItemOrder.Secondary
            };
            toolBarItemDays.Clicked += (a, b) =>
            {
                // The sender string "Days", "Weeks" or "Months" is the payload; subscribers tell
                // the period apart by it, so these literals must stay in step with the receiving
                // side.
                MessagingCenter.Send<string>("Days", "Charts");
            };

            //Events that listed all subtasks completed in the last four weeks
            var toolBarItemWeeks = new ToolbarItem
            {
                Text = "Últimas 4 semanas",
                Order = ToolbarItemOrder.Secondary
            };
            toolBarItemWeeks.Clicked += (a, b) =>
            {
                MessagingCenter.Send<string>("Weeks", "Charts");
            };

            //Events that listed all subtasks completed in the last four months
            var toolBarItemMonths = new ToolbarItem
            {
                Text = "Últimos 4 meses",
                Order = ToolbarItemOrder.Secondary
            };
            toolBarItemMonths.Clicked += (a, b) =>
            {
                MessagingCenter.Send<string>("Months", "Charts");
            };

            // Secondary items are shown in the overflow menu in the order added here.
            page.ToolbarItems.Add(toolBarItemDays);
            page.ToolbarItems.Add(toolBarItemWeeks);
            page.ToolbarItems.Add(toolBarItemMonths);

            return page;
        }
    }
}
