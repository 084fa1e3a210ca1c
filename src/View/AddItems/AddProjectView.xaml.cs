/*
 * Shows a popup with a single name entry that either creates a new project or renames an existing
 * one, saving through Access. The parameterless constructor adds a project and then sends
 * "LoadingMenu" and "Loading"; the other constructor edits the passed project and sends only
 * "Loading". If the name is blank or whitespace, OK does nothing and the popup stays open.
 */
using MyProgress.DAL;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyProgress.View.AddItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddProjectView : PopupPage
    {
        public AddProjectView()
        {
            InitializeComponent();
            btnOK.Clicked += (a, b) =>
            {
                if (!string.IsNullOrWhiteSpace(entryName.Text))
                {
                    Model.Project project = new Model.Project
                    {
                        Name = entryName.Text                        
                    };
                    Access access = new Access();
                    access.Add(project);

                    // Each message uses an empty string as its sender.
                    MessagingCenter.Send<string>("", "LoadingMenu");
                    MessagingCenter.Send<string>("", "Loading");

                    // PopAsync is not awaited, so the handler returns before the popup finishes
                    // closing.
                    PopupNavigation.Instance.PopAsync();
                }
            };
        }

        public AddProjectView(Model.Project project)
        {
            InitializeComponent();
            entryName.Text = project.Name;

            btnOK.Clicked += (a, b) =>
            {
                if (!string.IsNullOrWhiteSpace(entryName.Text))
                {
                    // This changes the caller's own Project object before Update, so the caller
                    // sees the new name.
                    project.Name = entryName.Text;
                    Access access = new Access();
                    access.Update(project);

                    MessagingCenter.Send<string>("", "Loading");

                    PopupNavigation.Instance.PopAsync();
                }
            };
        }
    }
}
