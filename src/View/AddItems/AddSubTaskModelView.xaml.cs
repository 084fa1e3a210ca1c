/*
 * Popup page that adds a sub-task to a task identified by id, or renames an existing sub-task. OK
 * saves through Access only when the name is not blank, and does not close the popup. Adding also
 * recomputes and stores the parent task's percentage, then its project's.
 */
using System;
using System.Linq;
using MyProgress.DAL;
using MyProgress.Model;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyProgress.View.AddItems
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddSubTaskModelView : Rg.Plugins.Popup.Pages.PopupPage
	{
		public int IdTaskModel;
		public AddSubTaskModelView(int idTaskModel)
		{
			InitializeComponent();
			IdTaskModel = idTaskModel;
			btnOK.Clicked += (sender, args) =>
			{
				if (!string.IsNullOrWhiteSpace(entryName.Text))
				{
					SubTaskModel subtask = new SubTaskModel();
					subtask.Name = entryName.Text;
					subtask.TaskModelID = IdTaskModel;
					Access access = new Access();
					access.Add(subtask);
					// First throws if no task has this id.
					TaskModel task = access.Select<TaskModel>().First(t => t.ID == subtask.TaskModelID);
					task.PorcentValue = task.Calculate();
					access.Update(task);
					// The project is recalculated only after the updated task has been stored.
					Project project = access.Select<Project>().First(p => p.ID == task.ProjectID);
					project.PorcentValue = project.Calculate();
					access.Update(project);
				}
			};

			btnClose.Clicked += BtnClose_Clicked;
		}

		public AddSubTaskModelView(SubTaskModel subtask)
		{
			InitializeComponent();
			entryName.Text = subtask.Name;
			btnOK.Clicked += (sender, args) =>
			{
				if (!string.IsNullOrWhiteSpace(entryName.Text))
				{
					// This changes the caller's instance in place, not a copy.
					subtask.Name = entryName.Text;
					Access access = new Access();
					access.Update(subtask);
				}
			};

			btnClose.Clicked += BtnClose_Clicked;
		}

		private void BtnClose_Clicked(object sender, EventArgs e)
		{
			// Subscribers to "Loading" with a string sender are notified before the popup closes.
			MessagingCenter.Send("", "Loading");
			PopupNavigation.Instance.PopAsync(true);
		}
	}
}
