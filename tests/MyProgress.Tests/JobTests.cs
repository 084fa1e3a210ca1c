/*
 * Drives the whole app headlessly through a Session, from the menu down to popups, and checks what
 * its pages show and what reaches the database. Each test seeds rows straight into the database
 * with the Seed helpers, then calls Restart so the pages read them. It then clicks, types, taps
 * card icons and picks list items, checking labels, card lists and stored rows. Reply sets the
 * answers for the confirmations that the following action raises, and Alerts records their titles.
 * Shown is the page at the top of the detail NavigationPage, and Detail is that NavigationPage.
 */
using System;
using System.Linq;
using MyProgress.Model;
using MyProgress.Model.CardViewModel;
using MyProgress.Util;
using MyProgress.View;
using MyProgress.View.AddItems;
using Microcharts.Forms;
using Xamarin.Forms;
using Xunit;

namespace MyProgress.Tests
{
    public class JobTests
    {
        /// <summary>
        /// Rows added here bypass the pages, so tests call Restart before a page is expected to
        /// list them.
        /// </summary>
        static Project SeedProject(Session s, string name)
        {
            var project = new Project { Name = name };
            s.Db.Add(project);
            return project;
        }

        /// <summary>
        /// Reads project.ID at this call, so seed the project before its tasks.
        /// </summary>
        static TaskModel SeedTask(Session s, Project project, string name)
        {
            var task = new TaskModel { Name = name, ProjectID = project.ID };
            s.Db.Add(task);
            return task;
        }

        /// <summary>
        /// A subtask seeded with completed left false shows as Em andamento.
        /// </summary>
        static SubTaskModel SeedSubTask(Session s, TaskModel task, string name, bool completed = false)
        {
            var subtask = new SubTaskModel { Name = name, TaskModelID = task.ID, Completed = completed };
            s.Db.Add(subtask);
            return subtask;
        }

        /// <summary>
        /// Counters read completed/total. After the seed, Casa's only task Pintar has its only
        /// subtask done, so both count as done. Trabalho and Relatório, which has no subtasks, do
        /// not, giving 1/2, 1/2 and 1/1.
        /// </summary>
        [Fact]
        public void StartShowsMenuCountersAndEmptyProjects()
        {
            using var s = new Session();

            Assert.Equal("Projetos: 0/0", s.Text(s.Menu, "labelNumProjects"));
            Assert.Equal("Tarefas: 0/0", s.Text(s.Menu, "labelNumTaskModel"));
            Assert.Equal("Subtarefas: 0/0", s.Text(s.Menu, "labelNumSubTaskModel"));
            var page = Assert.IsType<ProjectsPage>(s.Shown);
            Assert.Equal("Meus Projetos", page.Title);
            Assert.True(page.FindByName<Label>("labelIsZero").IsVisible);

            var done = SeedTask(s, SeedProject(s, "Casa"), "Pintar");
            SeedSubTask(s, done, "Sala", completed: true);
            SeedTask(s, SeedProject(s, "Trabalho"), "Relatório");
            // The same database is still reached through s.Db after this, so the restarted pages
            // and counters read the seeded rows.
            s.Restart();

            Assert.Equal("Projetos: 1/2", s.Text(s.Menu, "labelNumProjects"));
            Assert.Equal("Tarefas: 1/2", s.Text(s.Menu, "labelNumTaskModel"));
            Assert.Equal("Subtarefas: 1/1", s.Text(s.Menu, "labelNumSubTaskModel"));
            Assert.False(s.Shown.FindByName<Label>("labelIsZero").IsVisible);
        }

        [Fact]
        public void ProjectsAreAddedRenamedAndDeletedWithTheirTasks()
        {
            using var s = new Session();
            var page = s.Shown;

            s.Toolbar();
            var popup = Assert.IsType<AddProjectView>(s.Popup);
            // OK with an empty name keeps the popup open and stores nothing.
            s.Click(popup, "btnOK");
            Assert.Same(popup, s.Popup);
            Assert.Empty(s.Db.Select<Project>());

            s.Type(popup, "entryName", "Casa");
            s.Click(popup, "btnOK");
            // A project popup closes on each accepted OK, so the toolbar is pressed again for the
            // second project.
            s.Toolbar();
            s.Type(s.Popup, "entryName", "Trabalho");
            s.Click(s.Popup, "btnOK");

            Assert.Null(s.Popup);
            Assert.Equal(new[] { "Casa", "Trabalho" }, s.Items<CVProject>(page).Select(c => c.Name));
            Assert.False(page.FindByName<Label>("labelIsZero").IsVisible);
            // 0/2 because neither new project has a completed task.
            Assert.Equal("Projetos: 0/2", s.Text(s.Menu, "labelNumProjects"));

            // The edit icon reopens the popup filled with the current name, and OK renames in
            // place, keeping the list order.
            s.Tap(page, 0, "imgEdit");
            Assert.Equal("Casa", s.Popup.FindByName<Entry>("entryName").Text);
            s.Type(s.Popup, "entryName", "Casa Nova");
            s.Click(s.Popup, "btnOK");
            Assert.Equal(new[] { "Casa Nova", "Trabalho" }, s.Items<CVProject>(page).Select(c => c.Name));

            var house = s.Db.Select<Project>().Single(p => p.Name == "Casa Nova");
            SeedSubTask(s, SeedTask(s, house, "Pintar"), "Sala");
            SeedSubTask(s, SeedTask(s, s.Db.Select<Project>().Single(p => p.Name == "Trabalho"), "Relatório"), "Capa");

            // Declined, the Excluir confirmation leaves both projects stored.
            s.Reply(false);
            s.Tap(page, 0, "imgDelete");
            Assert.Equal(new[] { "Excluir" }, s.Alerts);
            Assert.Equal(2, s.Db.Select<Project>().Count);

            // Accepted, deleting Casa Nova also removes its task Pintar and subtask Sala, while
            // Trabalho's task and subtask stay.
            s.Reply(true);
            s.Tap(page, 0, "imgDelete");
            Assert.Equal(new[] { "Trabalho" }, s.Items<CVProject>(page).Select(c => c.Name));
            Assert.Equal("Relatório", s.Db.Select<TaskModel>().Single().Name);
            Assert.Equal("Capa", s.Db.Select<SubTaskModel>().Single().Name);
        }

        [Fact]
        public void TasksAreAddedRenamedAndDeletedWithTheirSubtasks()
        {
            using var s = new Session();
            // Alheia sits under another project, so the final checks show that this page lists and
            // deletes only Casa's tasks. Casa is second, hence Pick index 1.
            var other = SeedProject(s, "Outro");
            SeedTask(s, other, "Alheia");
            SeedProject(s, "Casa");
            s.Restart();
            s.Pick(s.Shown, 1);
            var page = Assert.IsType<TaskModelsPage>(s.Shown);
            Assert.Equal("Casa", page.Title);
            Assert.True(page.FindByName<Label>("labelIsZero").IsVisible);

            s.Toolbar();
            var popup = Assert.IsType<AddTaskModelView>(s.Popup);
            // Unlike the project popup, the task popup ignores an empty name and stays open after
            // each accepted name until btnClose.
            s.Click(popup, "btnOK");
            s.Type(popup, "entryName", "Pintar");
            s.Click(popup, "btnOK");
            s.Type(popup, "entryName", "Limpar");
            s.Click(popup, "btnOK");
            Assert.Same(popup, s.Popup);
            s.Click(popup, "btnClose");

            Assert.Null(s.Popup);
            Assert.Equal(new[] { "Pintar", "Limpar" }, s.Items<CVTaskModel>(page).Select(c => c.Name));
            // A task with no subtasks reads " 00.0%/100% (0/0)": the percentage is padded to two
            // digits with one decimal, followed by completed over all subtasks.
            Assert.Equal(" 00.0%/100% (0/0)", s.Items<CVTaskModel>(page)[0].Porcent);

            s.Tap(page, 0, "imgEdit");
            s.Type(s.Popup, "entryName", "Pintar sala");
            s.Click(s.Popup, "btnOK");
            s.Click(s.Popup, "btnClose");
            Assert.Equal(new[] { "Pintar sala", "Limpar" }, s.Items<CVTaskModel>(page).Select(c => c.Name));

            // The subtask seeded under Limpar lets the test check that deleting a task deletes its
            // subtasks.
            SeedSubTask(s, s.Items<CVTaskModel>(page)[1].TaskModel, "Chão");
            s.Reply(true);
            s.Tap(page, 1, "imgDelete");
            Assert.Equal(new[] { "Pintar sala" }, s.Items<CVTaskModel>(page).Select(c => c.Name));
            Assert.Equal(new[] { "Alheia", "Pintar sala" }, s.Db.Select<TaskModel>().Select(t => t.Name));
            Assert.Empty(s.Db.Select<SubTaskModel>());
        }

        [Fact]
        public void SubtasksAreAddedWithPercentagesRenamedAndDeleted()
        {
            using var s = new Session();
            var task = SeedTask(s, SeedProject(s, "Casa"), "Pintar");
            SeedSubTask(s, task, "Teto", completed: true);
            s.Restart();
            s.Pick(s.Shown, 0);
            s.Pick(s.Shown, 0);
            var page = Assert.IsType<SubTaskModelsPage>(s.Shown);
            Assert.Equal("Pintar", page.Title);

            s.Toolbar();
            var popup = Assert.IsType<AddSubTaskModelView>(s.Popup);
            s.Type(popup, "entryName", "Sala");
            s.Click(popup, "btnOK");
            // Teto was seeded completed, so with Sala open the count is 1 of 2, or 50. Adding a
            // subtask through the popup stores that value on the task and on the project.
            Assert.Equal(50, s.Db.Select<TaskModel>().Single().PorcentValue);
            Assert.Equal(50, s.Db.Select<Project>().Single().PorcentValue);
            s.Type(popup, "entryName", "Cozinha");
            s.Click(popup, "btnOK");
            s.Click(popup, "btnClose");

            Assert.Null(s.Popup);
            Assert.Equal(new[] { "Teto", "Sala", "Cozinha" }, s.Items<CVSubTaskModel>(page).Select(c => c.Name));
            // 1 of 3 completed gives 33.33…, compared to six decimals.
            Assert.Equal(100 / 3.0, s.Db.Select<Project>().Single().PorcentValue, 6);

            s.Tap(page, 1, "imgEdit");
            s.Type(s.Popup, "entryName", "Sala de estar");
            s.Click(s.Popup, "btnOK");
            s.Click(s.Popup, "btnClose");
            Assert.Equal("Sala de estar", s.Items<CVSubTaskModel>(page)[1].Name);

            s.Reply(true);
            s.Tap(page, 2, "imgDelete");
            Assert.Equal(new[] { "Teto", "Sala de estar" }, s.Items<CVSubTaskModel>(page).Select(c => c.Name));
            Assert.Equal(2, s.Db.Select<SubTaskModel>().Count);
        }

        [Fact]
        public void SubtaskStatusMovesPercentagesAndCards()
        {
            using var s = new Session();
            var project = SeedProject(s, "Casa");
            var task = SeedTask(s, project, "Pintar");
            foreach (var name in new[] { "Sala", "Cozinha", "Quarto", "Banheiro" })
                SeedSubTask(s, task, name);
            SeedSubTask(s, SeedTask(s, project, "Limpar"), "Chão");
            s.Restart();
            var projects = s.Shown;
            s.Pick(projects, 0);
            var tasks = s.Shown;
            s.Pick(tasks, 0);
            var page = s.Shown;

            // Declining the first prompt and accepting the second marks Cozinha (index 1)
            // Concluída. That is 1 of Pintar's 4 subtasks, giving 25. It is also 1 of the
            // project's 5 subtasks across both tasks, giving 20.
            s.Reply(false, true);
            s.Pick(page, 1);
            Assert.Equal("Concluída", s.Items<CVSubTaskModel>(page)[1].Status);
            Assert.Equal(25, s.Db.Select<TaskModel>().First().PorcentValue);
            Assert.Equal(20, s.Db.Select<Project>().Single().PorcentValue);

            // After popping back, the task card shows 25 with 1/4 completed subtasks. The project
            // card shows 20 with 0/2 completed tasks.
            s.Detail.PopAsync();
            Assert.Equal(" 25.0%/100% (1/4)", s.Items<CVTaskModel>(tasks)[0].Porcent);
            s.Detail.PopAsync();
            Assert.Equal(" 20.0%/100% (0/2)", s.Items<CVProject>(projects)[0].Porcent);

            s.Pick(projects, 0);
            s.Pick(s.Shown, 0);
            // The pair false, false takes Cozinha back to Em andamento, and both stored
            // percentages return to 0.
            s.Reply(false, false);
            s.Pick(s.Shown, 1);
            Assert.Equal("Em andamento", s.Items<CVSubTaskModel>(s.Shown)[1].Status);
            Assert.Equal(0, s.Db.Select<TaskModel>().First().PorcentValue);
            Assert.Equal(0, s.Db.Select<Project>().Single().PorcentValue);
        }

        [Fact]
        public void CurrentSubtasksAreListedAndCompleted()
        {
            using var s = new Session();
            var task = SeedTask(s, SeedProject(s, "Casa"), "Pintar");
            SeedSubTask(s, task, "Sala");
            SeedSubTask(s, task, "Cozinha");
            SeedSubTask(s, task, "Teto", completed: true);
            s.Restart();
            s.Pick(s.Shown, 0);
            s.Pick(s.Shown, 0);
            // After these answered picks, Sala and Cozinha are current. Teto, already completed,
            // is not listed.
            s.Reply(true, true);
            s.Pick(s.Shown, 0);
            s.Pick(s.Shown, 1);

            s.Click(s.Menu, "btnMyCurrentsSubTasks");
            var page = Assert.IsType<CurrentSubTasksPage>(s.Shown);
            // Current cards append the project name in parentheses.
            Assert.Equal(new[] { "Sala (Casa)", "Cozinha (Casa)" }, s.Items<CVCurrentSubTask>(page).Select(c => c.Name));

            // Declined, picking a current subtask leaves the list as it was.
            s.Reply(false);
            s.Pick(page, 1);
            Assert.Equal(2, s.Items<CVCurrentSubTask>(page).Count);

            // Accepted, Sala is completed and drops off the list with IsCurrent cleared. The menu
            // now counts 2/3 subtasks, and the project stores 2 of 3, or 66.67.
            s.Reply(true);
            s.Pick(page, 0);
            Assert.Equal(new[] { "Cozinha (Casa)" }, s.Items<CVCurrentSubTask>(page).Select(c => c.Name));
            Assert.Equal("Subtarefas: 2/3", s.Text(s.Menu, "labelNumSubTaskModel"));
            var sala = s.Db.Select<SubTaskModel>().Single(a => a.Name == "Sala");
            Assert.True(sala.Completed && !sala.IsCurrent);
            Assert.Equal(200 / 3.0, s.Db.Select<Project>().Single().PorcentValue, 6);
        }

        [Fact]
        public void AnnotationsAreAddedRenamedAndDeleted()
        {
            using var s = new Session();
            s.Click(s.Menu, "btnMyAnnotations");
            var page = Assert.IsType<AnnotationsPage>(s.Shown);
            Assert.True(page.FindByName<Label>("labelIsZero").IsVisible);
            // On the annotations list the detail's toolbar item reads ADD.
            Assert.Equal("ADD", s.Detail.ToolbarItems[0].Text);

            s.Toolbar();
            var popup = Assert.IsType<AddAnnotationView>(s.Popup);
            // Like projects, an empty title is rejected, and each accepted title closes the popup.
            s.Click(popup, "btnOK");
            Assert.Same(popup, s.Popup);
            s.Type(popup, "entryName", "Compras");
            s.Click(popup, "btnOK");
            s.Toolbar();
            s.Type(s.Popup, "entryName", "Ideias");
            s.Click(s.Popup, "btnOK");
            Assert.Null(s.Popup);
            Assert.Equal(new[] { "Compras", "Ideias" }, s.Items<CVAnnotation>(page).Select(c => c.Title));

            s.Tap(page, 0, "imgEdit");
            s.Type(s.Popup, "entryName", "Compras do mês");
            s.Click(s.Popup, "btnOK");
            Assert.Equal(new[] { "Compras do mês", "Ideias" }, s.Items<CVAnnotation>(page).Select(c => c.Title));

            s.Reply(true);
            s.Tap(page, 1, "imgDelete");
            Assert.Equal(new[] { "Compras do mês" }, s.Items<CVAnnotation>(page).Select(c => c.Title));
            Assert.Equal("Compras do mês", s.Db.Select<Annotation>().Single().Title);
        }

        [Fact]
        public void AnnotationEditorSavesTheTypedText()
        {
            using var s = new Session();
            s.Db.Add(new Annotation { Title = "Compras" });
            s.Db.Add(new Annotation { Title = "Ideias" });
            s.Restart();
            s.Click(s.Menu, "btnMyAnnotations");
            var list = s.Shown;

            s.Pick(list, 1);
            var editor = Assert.IsType<EditorAnnotationPage>(s.Shown);
            // On the editor the same toolbar item reads SALVAR and saves the text instead of
            // adding.
            Assert.Equal("SALVAR", s.Detail.ToolbarItems[0].Text);
            s.Type(editor, "Text", "Um app de notas");
            s.Toolbar();

            // One Salvo alert is raised, and the text is stored on Ideias only, while Compras
            // keeps null.
            Assert.Equal(new[] { "Salvo" }, s.Alerts);
            Assert.Equal(new string[] { null, "Um app de notas" }, s.Db.Select<Annotation>().Select(a => a.Text));
            s.Detail.PopAsync();
            Assert.Same(list, s.Shown);
            // Back on the list, the toolbar item reads ADD again.
            Assert.Equal("ADD", s.Detail.ToolbarItems[0].Text);
        }

        [Fact]
        public void StatisticsCountCompletedSubtasksByDaysWeeksAndMonths()
        {
            using var s = new Session();
            s.Click(s.Menu, "btnMyStatistics");
            Assert.True(s.Shown.FindByName<Label>("labelIsZero").IsVisible);
            // With no completed subtasks the chart is hidden and labelIsZero shown.
            Assert.False(s.Shown.FindByName<ChartView>("chart").IsVisible);

            var now = DateTime.Now;
            var task = SeedTask(s, SeedProject(s, "Casa"), "Pintar");
            // Eleven completed dates spread over days, weeks, months and a year back. The open
            // subtask Aberta is seeded so that the counts show it is left out, since the expected
            // numbers come from these dates only.
            var dates = new[] { now, now, now.AddDays(-1), now.AddDays(-3), now.AddDays(-10), now.AddDays(-20), new DateTime(now.Year, now.Month, 1), now.AddMonths(-2), now.AddMonths(-2), now.AddMonths(-2), now.AddYears(-1) };
            foreach (var date in dates)
                s.Db.Add(new SubTaskModel { Name = "Feita", TaskModelID = task.ID, Completed = true, DateUpdate = date });
            SeedSubTask(s, task, "Aberta");
            s.Restart();
            s.Click(s.Menu, "btnMyStatistics");
            var page = s.Shown;

            // Chart values in the order the page gives them, truncated to int.
            int[] Entries() => page.FindByName<ChartView>("chart").Chart.Entries.Select(e => (int)e.Value).ToArray();
            // One count per period k = 0..3, going back from now: the number of seeded dates that
            // fall in period k.
            int[] Count(Func<DateTime, int, bool> inPeriod) => Enumerable.Range(0, 4).Select(k => dates.Count(d => inPeriod(d, k))).ToArray();

            Assert.False(page.FindByName<Label>("labelIsZero").IsVisible);
            // Days are calendar days. days[0] is 2 (now twice), plus 1 when today is the first of
            // the month. now-1 falls in days[1] and now-3 in days[3].
            var days = Count((d, k) => d.Date == now.Date.AddDays(-k));
            Assert.Equal(days, Entries());
            // entry1 labels today and entry4 three days back, each as weekday name and count.
            Assert.Equal($"{DateTimeManager.DayOfWeek(now.DayOfWeek)} ({days[0]})", s.Text(page, "entry1"));
            Assert.Equal($"{DateTimeManager.DayOfWeek(now.AddDays(-3).DayOfWeek)} ({days[3]})", s.Text(page, "entry4"));

            // Toolbar(1) switches the chart to weeks and Toolbar(2) to months.
            s.Toolbar(1);
            // Week k spans 8k to 8k+7 days back, so the windows cover 0–7, 8–15, 16–23 and 24–31
            // days. now-3 lands in week 0, now-10 in week 1 and now-20 in week 2.
            var weeks = Count((d, k) => (now.Date - d.Date).Days >= 8 * k && (now.Date - d.Date).Days <= 8 * k + 7);
            Assert.Equal(weeks, Entries());
            Assert.Equal($"{DateTimeManager.Week(now.AddDays(-15), now.AddDays(-8))} ({weeks[1]})", s.Text(page, "entry2"));

            s.Toolbar(2);
            // Months match on year and month. The three dates two months back all land in
            // months[2], and the one a year back lands in none of the four.
            var months = Count((d, k) => d.ToString("yyyyMM") == now.AddMonths(-k).ToString("yyyyMM"));
            Assert.Equal(months, Entries());
            Assert.Equal($"{DateTimeManager.Month(now.AddMonths(-2).Month)} ({months[2]})", s.Text(page, "entry3"));
        }
    }
}
