/*
 * Display item for a subtask shown as in progress, which joins its name with a project name, e.g.
 * "Draft (Website)", and sets fixed status text and an orange-red colour.
 */
using Xamarin.Forms;

namespace MyProgress.Model.CardViewModel
{
    public class CVCurrentSubTask
    {
        public string Name { get; set; }

        public string Status { get; set; }

        public Color Color { get; set; }

        public SubTaskModel SubTaskModel { get; set; }

        public CVCurrentSubTask(SubTaskModel subtask, string nameProject)
        {
            this.SubTaskModel = subtask;
            Name = $"{subtask.Name} ({nameProject})";
            Status = "Em andamento";
            Color = Color.OrangeRed;
        }
    }
}
