/*
 * Builds the model tree shown in MainWindow from the repositories held by RepoMgr, and keeps a
 * lookup of every node by id. It also provides back and forward navigation over earlier
 * selections. Each rebuild first records which nodes were expanded and creates fresh items for the
 * whole hierarchy. It then re-expands the nodes whose ids still exist and passes the new ids to
 * the navigator. ScheduleRefresh defers a rebuild until the next selection change or navigation
 * step. navDisabled stops selections made by this class itself from being recorded as navigation
 * entries.
 */
using System;
using System.Collections.Generic;
using MellaRa.RallaLix.Tree;

namespace MellaRa.RallaLix
{
    public class TreeMgr
    {
        /// <summary>
        /// Id selected as the fallback when the previous selection no longer exists after a
        /// rebuild.
        /// </summary>
        public static readonly string RootId = "root";
        public static readonly TreeMgr Instance = new TreeMgr();

        /// <summary>
        /// Set while this class changes the selection itself, so the SelectionChanged call that
        /// MainWindow makes in response neither records history nor starts a nested refresh.
        /// </summary>
        private bool navDisabled = false;
        private bool refreshRequired = false;
        /// <summary>
        /// Filled anew on each rebuild; because Dictionary.Add throws on a repeated key, ids must
        /// be unique across the whole tree or the rebuild fails with an ArgumentException.
        /// </summary>
        private Dictionary<string, BaseTItem> nodes = new Dictionary<string, BaseTItem>();
        private Navigator nav = new Navigator();

        private TreeMgr() { }

        /// <summary>
        /// Goes through MainWindow.Instance, so it needs the window to have been constructed.
        /// </summary>
        public BaseTItem SelectedItem { get { return MainWindow.Instance.SelectedItem; } }
        public string Selection { get { return SelectedItem != null ? SelectedItem.Id : null; } }
        
        public BaseTItem GetItem(string id)
        {
            if (id == null || !nodes.ContainsKey(id)) return null;
            return nodes[id];
        }

        /// <summary>
        /// A null or unknown id is ignored without error.
        /// </summary>
        private void Select(string id)
        {
            if (id != null && nodes.ContainsKey(id))
                nodes[id].Select();
        }

        public void Expand(string id)
        {
            if (id != null && nodes.ContainsKey(id))
                nodes[id].Expand();
        }

        public void ScheduleRefresh()
        {
            refreshRequired = true;
        }

        /// <summary>
        /// Called from MainWindow on every selection change. A pending refresh runs after
        /// recording, and RefreshTree re-selects the same id with navDisabled set, so it is not
        /// recorded twice.
        /// </summary>
        public void SelectionChanged(BaseTItem item)
        {
            if (item == null || navDisabled) return;
            nav.Add(item.Id);
            if (refreshRequired) RefreshTree();
        }

        public void NavigateNext()
        {
            navDisabled = true;
            string id = nav.Forward();
            if (id != null)
            {
                // Rebuilds without restoring the old selection, so the navigated id is the one
                // selected afterwards. A null id leaves tree and selection untouched.
                if (refreshRequired) BuildTree(false);
                Select(id);
            }
            navDisabled = false;
        }

        public void NavigateBack()
        {
            navDisabled = true;
            string id = nav.Back();
            if (id != null)
            {
                if (refreshRequired) BuildTree(false);
                Select(id);
            }
            navDisabled = false;
        }

        public void ReloadTree()
        {
            RefreshTree(true);
        }

        public void RefreshTree()
        {
            RefreshTree(false);
        }

        /// <summary>
        /// The selected id is captured before the rebuild replaces every node. Example: if story
        /// "s1" is still in the model it is reselected; if it was deleted, the root is selected
        /// instead.
        /// </summary>
        private void RefreshTree(bool enforce)
        {
            navDisabled = true;
            string selId = Selection;
            BuildTree(enforce);
            if (selId != null && nodes.ContainsKey(selId)) Select(selId);
            else Select(RootId);
            navDisabled = false;
        }

        /// <summary>
        /// Unlike the private overload, navDisabled is cleared before selecting, so this selection
        /// is recorded through SelectionChanged as a navigation entry.
        /// </summary>
        public void RefreshTree(string selId)
        {
            navDisabled = true;
            BuildTree(false);
            navDisabled = false;
            if (selId != null && nodes.ContainsKey(selId)) Select(selId);
            else Select(RootId);
        }

        private void BuildTree(bool enforce)
        {
            refreshRequired = false;
            // Expansion states must be read from the old nodes before the map is cleared;
            // ExpandTree reapplies them by id once the new nodes exist.
            HashSet<string> expanded = GetExpandedTree();
            nodes.Clear();
            BaseTItem tRoot = new RootTItem();
            tRoot.Init();
            nodes.Add(tRoot.Id, tRoot);
            BuildRepos(tRoot, RepoMgr.Instance.Models, enforce);
            ExpandTree(expanded);
            MainWindow.Instance.SetTreeRoot(tRoot);
            nav.Filter(nodes.Keys);
        }

        /// <summary>
        /// Creates one repository node per ModelMgr, in list order; each node also receives the
        /// full models list.
        /// </summary>
        private void BuildRepos(BaseTItem parent, List<ModelMgr> models, bool enforce)
        {
            foreach (ModelMgr model in models)
            {
                RepoTItem r = new RepoTItem(models, model, parent);
                r.Init();
                nodes.Add(r.Id, r);
                parent.Items.Add(r);
                BuildProjects(r, model, enforce);
            }
        }

        private void BuildProjects(BaseTItem parent, ModelMgr model, bool enforce)
        {
            // enforce reaches only this call; a null repository leaves the repository node without
            // children.
            TreeRepository repo = model.GetRepo(enforce);
            if (repo == null) return;
            foreach (TreeProject project in repo.Projects)
            {
                ProjectTItem p = new ProjectTItem(project, model, parent);
                p.Init();
                nodes.Add(p.Id, p);
                parent.Items.Add(p);

                // Each project gets two fixed children first, backlog then story list. Themes hang
                // under the backlog, while sprints follow directly under the project, giving for
                // example: Backlog, Story list, Sprint 1, Sprint 2.
                BacklogTItem b = new BacklogTItem(project, model, p);
                b.Init();
                nodes.Add(b.Id, b);
                p.Items.Add(b);

                StoryListTItem s = new StoryListTItem(project, model, p);
                s.Init();
                nodes.Add(s.Id, s);
                p.Items.Add(s);

                BuildThemes(b, model, project);
                BuildSprints(p, model, project);
            }
        }

        private void BuildThemes(BaseTItem parent, ModelMgr model, TreeProject project)
        {
            foreach (TreeTheme theme in project.Backlog)
            {
                ThemeTItem t = new ThemeTItem(theme, model, parent);
                t.Init();
                nodes.Add(t.Id, t);
                parent.Items.Add(t);
                BuildEpics(t, model, theme);
            }
        }

        private void BuildEpics(BaseTItem parent, ModelMgr model, TreeTheme theme)
        {
            foreach (TreeEpic epic in theme.Epics)
            {
                EpicTItem e = new EpicTItem(epic, model, parent);
                e.Init();
                nodes.Add(e.Id, e);
                parent.Items.Add(e);
                BuildStories(e, model, epic);
            }
        }

        private void BuildStories(BaseTItem parent, ModelMgr model, TreeEpic epic)
        {
            foreach (TreeStory story in epic.Stories)
            {
                StoryTItem s = new StoryTItem(story, model, parent);
                s.Init();
                nodes.Add(s.Id, s);
                parent.Items.Add(s);
                BuildTasks(s, model, story);
            }
        }

        private void BuildTasks(BaseTItem parent, ModelMgr model, TreeStory story)
        {
            foreach (TaskDto task in story.Tasks)
            {
                TaskTItem t = new TaskTItem(task, model, parent);
                t.Init();
                nodes.Add(t.Id, t);
                parent.Items.Add(t);
            }
        }

        private void BuildSprints(BaseTItem parent, ModelMgr model, TreeProject project)
        {
            foreach (TreeSprint sprint in project.Sprints)
            {
                SprintTItem s = new SprintTItem(sprint, model, parent);
                s.Init();
                nodes.Add(s.Id, s);
                parent.Items.Add(s);

                // Each sprint gets three fixed children in the order board, burndown, planning.
                BoardTItem b = new BoardTItem(sprint, model, s);
                b.Init();
                nodes.Add(b.Id, b);
                s.Items.Add(b);

                BurndownTItem bd = new BurndownTItem(sprint, model, s);
                bd.Init();
                nodes.Add(bd.Id, bd);
                s.Items.Add(bd);

                PlanningTItem p = new PlanningTItem(sprint, model, s);
                p.Init();
                nodes.Add(p.Id, p);
                s.Items.Add(p);
            }
        }
        
        /// <summary>
        /// Reads the nodes of the previous tree; on the first build the map is empty, so nothing is
        /// expanded.
        /// </summary>
        private HashSet<string> GetExpandedTree()
        {
            HashSet<string> expanded = new HashSet<string>();
            foreach (var node in nodes)
                if (node.Value.IsExpanded)
                    expanded.Add(node.Key);
            return expanded;
        }

        /// <summary>
        /// Ids that no longer exist are skipped, and new nodes not in the set keep their default
        /// expansion state.
        /// </summary>
        private void ExpandTree(HashSet<string> expanded)
        {
            foreach (var node in nodes)
                if (expanded.Contains(node.Key))
                    node.Value.IsExpanded = true;
        }
    }
}
