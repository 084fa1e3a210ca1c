using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MyProgress.Model.CardViewModel;

namespace MyProgress.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaskModelsPage : ContentPage
    {
        public Model.Project Project;

        DAL.Access access;

        public bool IsZero { get; set; }

        public TaskModelsPage(Model.Project project)
        {
            InitializeComponent();

            Title = project.Name;

            Project = project;

            access = new DAL.Access();

            UpdateComponents();

            lvItems.ItemSelected += LvItems_ItemSelected;
            lvItems.Refreshing += LvItems_Refreshing;
        }

        /// <summary>
        /// Método utilizado para fazer o load da lista e, conforme a quantidade de
        /// itens, atualizar os componentes
        /// </summary>
        void UpdateComponents()
        {
            if (Project.GetTaskModels().Count > 0)
            {
                IsZero = false;
                Load();
            }
            else IsZero = true;

            // The notice and the list are always opposite states, so exactly one of them is shown.
            labelIsZero.IsEnabled = IsZero;
            labelIsZero.IsVisible = IsZero;

            lvItems.IsEnabled = !IsZero;
            lvItems.IsVisible = !IsZero;
        }

        /// <summary>
        /// Método o qual é registrado algumas funções do MessageCenter e
        /// abre outro registro para informar o tipo de referência
        /// </summary>
        protected override void OnAppearing()
        {
            // Any "Loading" message re-evaluates whether the project has tasks, which toggles
            // between the notice and the list.
            MessagingCenter.Subscribe<string>(this, "Loading", (sender) =>
            {
                UpdateComponents();
            });

            // Announces this project's ID under "TypeItem" each time the page appears, before the
            // list is reloaded.
            MessagingCenter.Send(new Model.Message(2, Project.ID), "TypeItem");

            // Reloading on every appearance brings back changes made on pages opened from here.
            Load();

            base.OnAppearing();
        }

        /// <summary>
        /// função a qual é utilizada para limpar a subscribe
        /// </summary>
        protected override void OnDisappearing()
        {
            // Unsubscribing here pairs with the subscription in OnAppearing, so a hidden page
            // stops reacting to "Loading" and repeated appearances never stack handlers.
            MessagingCenter.Unsubscribe<string>(this, "Loading");

            base.OnDisappearing();
        }

        /// <summary>
        /// métodos que é responsável por dar o load na page
        /// quando ela sofre um refreshing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LvItems_Refreshing(object sender, EventArgs e)
        {
            Load();

            (sender as ListView).IsRefreshing = false;
        }

        /// <summary>
        /// método que faz o tratamento com o que deve ser feito quando
        /// item selecionado é clickado
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LvItems_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (!(lvItems.SelectedItem is CVTaskModel))
                return;

            Navigation.PushAsync(new SubTaskModelsPage
                ((lvItems.SelectedItem as CVTaskModel).TaskModel));
        }

        /// <summary>
        /// método que é utilizado para fazer o loading de informações
        /// </summary>
        public void Load()
        {
            List<CVTaskModel> Items = new List<CVTaskModel>();
            access.Select<Model.TaskModel>().Where(a => a.ProjectID == Project.ID).
                ToList().ForEach(a => Items.Add(new CVTaskModel(a)));

            // Clearing the source first makes the ListView drop its old rows before binding the
            // freshly built list.
            lvItems.ItemsSource = null;
            lvItems.ItemsSource = Items;
        }
    }
}
