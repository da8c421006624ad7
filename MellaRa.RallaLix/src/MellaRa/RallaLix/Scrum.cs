/*
 * Wraps an immutable Model in a mutable facade. It loads and opens a stored repository, passes
 * add, update and delete requests to Repository, and renders the whole model as a read-only tree
 * of DTOs. Each write first turns an incoming DTO into an identifier and a business object through
 * GetBoFromDto and tags the write with a fresh GUID. When the write is applied, the facade swaps
 * in a copy of the model whose only change is a Token built from that GUID. Init is the one member
 * that sets the storage path and name in the model that Load and the writes pass to Repository.
 * RepositoryInfo builds the tree from projects sorted by Position, down through themes, epics,
 * stories and tasks, and through each project's sprints; every level is a small FSharpFunc object
 * that holds the model it reads.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MellaRa;
using MellaRa.RallaLix;
using MellaRa.RallaLix.Engine;
using MellaRa.RallaLix.Facade;
using MellaRa.PsiFsLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
                    
namespace MellaRa.RallaLix
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public class Scrum
  {
    /// <summary>
    /// Replaced whole rather than mutated; besides the constructor, only Load, Init and applied
    /// writes reassign it.
    /// </summary>
    internal Model model;

    /// <summary>
    /// Starts from an empty model with no token, storage or name; Init sets the storage and Load
    /// fills the rest.
    /// </summary>
    public Scrum()
    {
      this.model = new Model(FSharpList<Task>.Empty, FSharpList<Story>.Empty, FSharpList<Epic>.Empty, FSharpList<Theme>.Empty, FSharpList<Sprint>.Empty, FSharpList<Project>.Empty, null, null, null);
    }

    /// <summary>
    /// Reads every stored record and the current token into the model, so GetTree shows what was
    /// written and the next write carries the stored token.
    /// </summary>
    public ScrumResult Load()
    {
      // Passing the current model lets Repository read the storage and name set by Init; on
      // failure the model is left as it was and the error text comes back with the first flag set.
      Result<Model> result = Repository.Load(this.model);
      if (result is Result<Model>.Succeeded)
      {
        this.model = ((Result<Model>.Succeeded) result).Item;
        return new ScrumResult(false, null, false, true);
      }
      else
      {
        string storageError = ((Result<Model>.Failed) result).Item;
        return new ScrumResult(true, storageError, false, false);
      }
    }

    /// <summary>
    /// Puts the name and path into the model before opening and keeps them even when
    /// Repository.Open fails, so later calls still use that path; the lists and token carry over
    /// unchanged.
    /// </summary>
    public ScrumResult Init(string name, string path)
    {
      Model model = this.model;
      this.model = new Model(model.Tasks, model.Stories, model.Epics, model.Themes, model.Sprints, model.Projects, model.Token, path, name);
      Result<Unit> result = Repository.Open(this.model);
      if (result is Result<Unit>.Succeeded)
      {
        return new ScrumResult(false, null, false, true);
      }
      else
      {
        string storageError = ((Result<Unit>.Failed) result).Item;
        return new ScrumResult(true, storageError, false, false);
      }
    }

    /// <summary>
    /// Only the business object goes to Repository.Delete, and the identifier from GetBoFromDto is
    /// not used. A Succeeded result carrying false means the delete was not applied: it is reported
    /// with only the third flag set and leaves the token unchanged. A Failed result returns the
    /// storage message with the first flag set.
    /// </summary>
    public ScrumResult Delete(object dto)
    {
      try
      {
        // The GUID is created before the repository call so that the same value can tag the write
        // and then become the model's Token once the write is applied.
        string guid = Guid.NewGuid().ToString();
        Tuple<string, object> boFromDto = this.GetBoFromDto(dto);
        object obj = boFromDto.Item2;
        Result<bool> result = Repository.Delete(this.model, guid, obj);
        if (result is Result<bool>.Succeeded)
        {
          Result<bool>.Succeeded succeeded = (Result<bool>.Succeeded) result;
          if (succeeded.Item)
          {
            Model model = this.model;
            Token token = new Token(guid);
            // Only the token changes here; the entity lists stay the same, so GetTree shows the
            // old content until Load rereads the store.
            this.model = new Model(model.Tasks, model.Stories, model.Epics, model.Themes, model.Sprints, model.Projects, token, model.Storage, model.Name);
            return new ScrumResult(false, null, false, true);
          }
          else
            return new ScrumResult(false, null, true, false);
        }
        else
        {
          string storageError = ((Result<bool>.Failed) result).Item;
          return new ScrumResult(true, storageError, false, false);
        }
      }
      catch (Exception ex)
      {
        // The runtime uses RuntimeWrappedException to wrap thrown objects that do not derive from
        // Exception. This line unwraps it and keeps the wrapper when the payload is not an
        // Exception, so a Message is always available. It also catches the unsupported-type
        // exception from GetBoFromDto.
        Exception exception = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException as Exception ?? ex : ex;
        return new ScrumResult(true, exception.Message, false, false);
      }
    }

    /// <summary>
    /// Follows the same steps as Delete, except that Repository.Update also receives the DTO's
    /// identifier, for example a TaskDto's taskId.
    /// </summary>
    public ScrumResult Update(object dto)
    {
      try
      {
        string guid = Guid.NewGuid().ToString();
        Tuple<string, object> boFromDto = this.GetBoFromDto(dto);
        string id = boFromDto.Item1;
        object obj = boFromDto.Item2;
        Result<bool> result = Repository.Update(this.model, guid, id, obj);
        if (result is Result<bool>.Succeeded)
        {
          Result<bool>.Succeeded succeeded = (Result<bool>.Succeeded) result;
          if (succeeded.Item)
          {
            Model model = this.model;
            Token token = new Token(guid);
            this.model = new Model(model.Tasks, model.Stories, model.Epics, model.Themes, model.Sprints, model.Projects, token, model.Storage, model.Name);
            return new ScrumResult(false, null, false, true);
          }
          else
            return new ScrumResult(false, null, true, false);
        }
        else
        {
          string storageError = ((Result<bool>.Failed) result).Item;
          return new ScrumResult(true, storageError, false, false);
        }
      }
      catch (Exception ex)
      {
        Exception exception = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException as Exception ?? ex : ex;
        return new ScrumResult(true, exception.Message, false, false);
      }
    }

    /// <summary>
    /// Follows the same steps as Update but calls Repository.Add. A Succeeded result carrying false
    /// leaves the whole model, token included, as it was.
    /// </summary>
    public ScrumResult Add(object dto)
    {
      try
      {
        string guid = Guid.NewGuid().ToString();
        Tuple<string, object> boFromDto = this.GetBoFromDto(dto);
        string id = boFromDto.Item1;
        object obj = boFromDto.Item2;
        Result<bool> result = Repository.Add(this.model, guid, id, obj);
        if (result is Result<bool>.Succeeded)
        {
          Result<bool>.Succeeded succeeded = (Result<bool>.Succeeded) result;
          if (succeeded.Item)
          {
            Model model = this.model;
            Token token = new Token(guid);
            this.model = new Model(model.Tasks, model.Stories, model.Epics, model.Themes, model.Sprints, model.Projects, token, model.Storage, model.Name);
            return new ScrumResult(false, null, false, true);
          }
          else
            return new ScrumResult(false, null, true, false);
        }
        else
        {
          string storageError = ((Result<bool>.Failed) result).Item;
          return new ScrumResult(true, storageError, false, false);
        }
      }
      catch (Exception ex)
      {
        Exception exception = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException as Exception ?? ex : ex;
        return new ScrumResult(true, exception.Message, false, false);
      }
    }

    /// <summary>
    /// Any exception while building the tree, including the corrupted-content exception from
    /// GetTreeProjects, yields a placeholder named "Illegal Repository" with the current storage
    /// and no projects, so callers always receive a tree.
    /// </summary>
    public TreeRepository GetTree()
    {
      try
      {
        return RepositoryInfo.GetRepository(this.model);
      }
      catch (Exception)
      {
        return new TreeRepository(new RepositoryDto("Illegal Repository", this.model.Storage), Enumerable.Empty<TreeProject>());
      }
    }

    /// <summary>
    /// Dispatches on the runtime type of the DTO and returns its identifier field paired with the
    /// business object built by the matching Info module. Sprints and projects use their Identifier
    /// fields. A null DTO fails every type check, as does any other type, and throws; the write
    /// methods turn that into an error result.
    /// </summary>
    internal Tuple<string, object> GetBoFromDto(object dto)
    {
      if (dto is TaskDto)
      {
        TaskDto taskDto = (TaskDto) dto;
        return new Tuple<string, object>(taskDto.taskId, TaskInfo.GetTaskFromDto(taskDto));
      }
      else if (dto is StoryDto)
      {
        StoryDto storyDto = (StoryDto) dto;
        return new Tuple<string, object>(storyDto.storyId, StoryInfo.GetStoryFromDto(storyDto));
      }
      else if (dto is EpicDto)
      {
        EpicDto epicDto = (EpicDto) dto;
        return new Tuple<string, object>(epicDto.epicId, EpicInfo.GetEpicFromDto(epicDto));
      }
      else if (dto is ThemeDto)
      {
        ThemeDto themeDto = (ThemeDto) dto;
        return new Tuple<string, object>(themeDto.themeId, ThemeInfo.GetThemeFromDto(themeDto));
      }
      else if (dto is SprintDto)
      {
        SprintDto sprintDto = (SprintDto) dto;
        return new Tuple<string, object>(sprintDto.sprintIdentifier, SprintInfo.GetSprintFromDto(sprintDto));
      }
      else
      {
        if (!(dto is ProjectDto))
          throw new Exception("branerex: not supported type");
        ProjectDto projectDto = (ProjectDto) dto;
        return new Tuple<string, object>(projectDto.projectIdentifier, ProjectInfo.GetProjectFromDto(projectDto));
      }
    }
  }
}

namespace MellaRa.RallaLix.Facade
{
  [CompilationMapping(SourceConstructFlags.Module)]
  internal static partial class RepositoryInfo
  {
    /// <summary>
    /// Returns a function that lists a story's tasks as DTOs; TreeStoryMapper creates one for each
    /// story it maps.
    /// </summary>
    internal static FSharpFunc<Story, IEnumerable<TaskDto>> CreateStoryTaskSelector(Model m)
    {
      return new RepositoryInfo.StoryTasksSelector(m);
    }

    /// <summary>
    /// Maps each story in list order to a TreeStory that holds its task DTOs.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1})]
    internal static IEnumerable<TreeStory> GetTreeStories(Model m, FSharpList<Story> sl)
    {
      return ListModule.Map<Story, TreeStory>(new RepositoryInfo.TreeStoryMapper(m), sl);
    }

    [CompilationArgumentCounts(new int[] {1, 1})]
    internal static IEnumerable<TreeEpic> GetTreeEpics(Model m, FSharpList<Epic> el)
    {
      return ListModule.Map<Epic, TreeEpic>(new RepositoryInfo.TreeEpicMapper(m), el);
    }

    [CompilationArgumentCounts(new int[] {1, 1})]
    internal static IEnumerable<TreeTheme> GetTreeThemes(Model m, FSharpList<Theme> tl)
    {
      return ListModule.Map<Theme, TreeTheme>(new RepositoryInfo.TreeThemeMapper(m), tl);
    }

    internal static FSharpFunc<Story, bool> CreateSprintStoryMatcher(Sprint sp)
    {
      return new RepositoryInfo.SprintStoryMatcher(sp);
    }

    /// <summary>
    /// Returns OpenStoryPredicate, which accepts a story that has no sprint and whose state is not
    /// Done.
    /// </summary>
    internal static FSharpFunc<Story, bool> CreateOpenStoryPredicate(Model m, Sprint sp)
    {
      return new RepositoryInfo.OpenStoryPredicate(m);
    }

    /// <summary>
    /// Every sprint is mapped with the same project, whose stories supply that sprint's planning
    /// list.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1, 1})]
    internal static IEnumerable<TreeSprint> GetTreeSprints(Model m, Project p, FSharpList<Sprint> sl)
    {
      return ListModule.Map<Sprint, TreeSprint>(new RepositoryInfo.SprintTreeMapper(m, p), sl);
    }

    internal static IEnumerable<TreeProject> GetTreeProjects(Model m)
    {
      FSharpFunc<Project, TreeProject> mapping = new RepositoryInfo.ProjectTreeMapper(m);
      // The try covers the whole tree because each nested ListModule.Map over an F# list runs
      // eagerly. Any exception from the sort, or from deep inside a theme, epic, story or sprint
      // mapping, is replaced by one generic exception, and the original message is dropped.
      try
      {
        // SortBy is stable, so projects with equal Position keep their stored order; for example,
        // positions 2, 1, 2 for A, B, C give B, A, C.
        return ListModule.Map<Project, TreeProject>(mapping, ListModule.SortBy<Project, int>(new RepositoryInfo.ProjectPositionSelector(), m.Projects));
      }
      catch (Exception)
      {
        throw new Exception("branerex: corrupted database content");
      }
    }

    /// <summary>
    /// Name and storage are read from the model as Init or Load left it.
    /// </summary>
    internal static TreeRepository GetRepository(Model m)
    {
      return new TreeRepository(new RepositoryDto(m.Name, m.Storage), RepositoryInfo.GetTreeProjects(m));
    }

    /// <summary>
    /// Converts one task to its DTO with the model in reach; StoryTasksSelector maps a story's
    /// tasks through it.
    /// </summary>
    [Serializable]
    internal class TaskToDtoMapper : FSharpFunc<Task, TaskDto>
    {
      public Model Model;

      internal TaskToDtoMapper(Model m)
      {
        this.Model = m;
      }

      public override TaskDto Invoke(Task x)
      {
        return TaskInfo.GetDtoFromTask(this.Model, x);
      }
    }

    [Serializable]
    internal partial class StoryTasksSelector : FSharpFunc<Story, IEnumerable<TaskDto>>
    {
      public Model Model;

      internal StoryTasksSelector(Model m)
      {
        this.Model = m;
      }

      /// <summary>
      /// Gets the story's tasks from StoryInfo.GetTasks and maps each one to a DTO, keeping the
      /// order GetTasks returns.
      /// </summary>
      public override IEnumerable<TaskDto> Invoke(Story s)
      {
        return ListModule.Map<Task, TaskDto>(new RepositoryInfo.TaskToDtoMapper(this.Model), StoryInfo.GetTasks(s, this.Model));
      }
    }

    [Serializable]
    internal partial class TreeStoryMapper : FSharpFunc<Story, TreeStory>
    {
      public Model Model;

      internal TreeStoryMapper(Model m)
      {
        this.Model = m;
      }

      /// <summary>
      /// The lowest tree node: the story DTO plus its task DTOs, with a new task selector created
      /// on every call.
      /// </summary>
      public override TreeStory Invoke(Story s)
      {
        return new TreeStory(StoryInfo.GetDtoFromStory(this.Model, s), RepositoryInfo.CreateStoryTaskSelector(this.Model).Invoke(s));
      }
    }

    [Serializable]
    internal partial class TreeEpicMapper : FSharpFunc<Epic, TreeEpic>
    {
      public Model Model;

      internal TreeEpicMapper(Model m)
      {
        this.Model = m;
      }

      /// <summary>
      /// Goes one level down: the epic DTO plus a TreeStory for each story that
      /// EpicInfo.StoriesForEpic returns.
      /// </summary>
      public override TreeEpic Invoke(Epic e)
      {
        return new TreeEpic(EpicInfo.GetDtoFromEpic(this.Model, e), RepositoryInfo.GetTreeStories(this.Model, EpicInfo.StoriesForEpic(e, this.Model)));
      }
    }

    [Serializable]
    internal partial class TreeThemeMapper : FSharpFunc<Theme, TreeTheme>
    {
      public Model Model;

      internal TreeThemeMapper(Model m)
      {
        this.Model = m;
      }

      /// <summary>
      /// The theme DTO plus its epics from ThemeInfo.EpicsForTheme, each expanded by TreeEpicMapper
      /// down to tasks.
      /// </summary>
      public override TreeTheme Invoke(Theme t)
      {
        return new TreeTheme(ThemeInfo.GetDtoFromTheme(this.Model, t), RepositoryInfo.GetTreeEpics(this.Model, ThemeInfo.EpicsForTheme(t, this.Model)));
      }
    }

    [Serializable]
    internal partial class SprintStoryMatcher : FSharpFunc<Story, bool>
    {
      public Sprint Sprint;

      internal SprintStoryMatcher(Sprint sp)
      {
        this.Sprint = sp;
      }

      /// <summary>
      /// Creates a new SprintInfo.StoryOfSprintFilter for the held sprint on every call and returns
      /// its answer.
      /// </summary>
      public override bool Invoke(Story st)
      {
        return new SprintInfo.StoryOfSprintFilter(this.Sprint).Invoke(st);
      }
    }

    [Serializable]
    internal class OpenStoryPredicate : FSharpFunc<Story, bool>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Model Model;

      internal OpenStoryPredicate(Model m)
      {
        this.Model = m;
      }

      public override bool Invoke(Story st)
      {
        // st.Sprint is an F# string option, and None is represented as null, so this test holds
        // only for a story assigned to no sprint. Only such a story goes on to the state check.
        if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<string>>(st.Sprint, null))
        {
          // The state comes from StoryInfo.GetState with the model, so an unassigned story counts
          // as open when that state is anything but Done.
          return !StoryInfo.GetState(st, this.Model).Equals(State.Done, LanguagePrimitives.GenericEqualityComparer);
        }
        else
          return false;
      }
    }

    [Serializable]
    internal class StoryDtoMapper : FSharpFunc<Story, StoryDto>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Model Model;

      internal StoryDtoMapper(Model m)
      {
        this.Model = m;
      }

      /// <summary>
      /// Maps a story to its DTO; SprintTreeMapper uses it to turn the filtered planning stories
      /// into DTOs.
      /// </summary>
      public override StoryDto Invoke(Story s)
      {
        return StoryInfo.GetDtoFromStory(this.Model, s);
      }
    }

    [Serializable]
    internal partial class SprintStoryFilter : FSharpFunc<Story, bool>
    {
      public Sprint Sprint;

      internal SprintStoryFilter(Sprint sp)
      {
        this.Sprint = sp;
      }

      /// <summary>
      /// Applies the same test as SprintStoryMatcher: it delegates to
      /// SprintInfo.StoryOfSprintFilter for the held sprint.
      /// </summary>
      public override bool Invoke(Story st)
      {
        return new SprintInfo.StoryOfSprintFilter(this.Sprint).Invoke(st);
      }
    }

    [Serializable]
    internal class StoryDtoConverter : FSharpFunc<Story, StoryDto>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Model Model;

      internal StoryDtoConverter(Model m)
      {
        this.Model = m;
      }

      /// <summary>
      /// Performs the same conversion as StoryDtoMapper, through StoryInfo.GetDtoFromStory with the
      /// held model.
      /// </summary>
      public override StoryDto Invoke(Story s)
      {
        return StoryInfo.GetDtoFromStory(this.Model, s);
      }
    }

    [Serializable]
    internal partial class SprintModelStoryPredicate : FSharpFunc<Story, bool>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Model Model;
      public Sprint Sprint;

      internal SprintModelStoryPredicate(Model m, Sprint sp)
      {
        this.Model = m;
        this.Sprint = sp;
      }

      /// <summary>
      /// A planning candidate: a story of this sprint, or an open story in no sprint.
      /// </summary>
      public override bool Invoke(Story st)
      {
        // The || short-circuits, so the open-story check, with its GetState call, runs only for
        // stories that are not in this sprint.
        return RepositoryInfo.CreateSprintStoryMatcher(this.Sprint).Invoke(st) || RepositoryInfo.CreateOpenStoryPredicate(this.Model, this.Sprint).Invoke(st);
      }
    }

    [Serializable]
    internal partial class SprintTreeMapper : FSharpFunc<Sprint, TreeSprint>
    {
      public Model Model;
      public Project Project;

      internal SprintTreeMapper(Model m, Project p)
      {
        this.Model = m;
        this.Project = p;
      }

      /// <summary>
      /// Planning holds the project's stories that are in this sprint or open and unassigned, in
      /// priority order; Stories holds the sprint's stories with their tasks.
      /// </summary>
      public override TreeSprint Invoke(Sprint sp)
      {
        // Tests every story of the project; Filter keeps the order of
        // ProjectInfo.StoriesInProject, so sprint members and unassigned open stories stay
        // interleaved as that list gives them.
        FSharpList<Story> planning = ListModule.Filter<Story>(new RepositoryInfo.SprintModelStoryPredicate(this.Model, sp), ProjectInfo.StoriesInProject(this.Project, this.Model));
        // The burndown data comes from BurndownInfo for this sprint. The Stories part takes
        // GetSprintStoriesByPriority and expands each story to its tasks through GetTreeStories.
        return new TreeSprint(SprintInfo.GetDtoFromSprint(this.Model, sp), BurndownInfo.GetBurndownDataOfSprint(this.Model, sp), ListModule.Map<Story, StoryDto>(new RepositoryInfo.StoryDtoMapper(this.Model), planning), RepositoryInfo.GetTreeStories(this.Model, SprintInfo.GetSprintStoriesByPriority(sp, this.Model)));
      }
    }

    [Serializable]
    internal class ProjectTreeMapper : FSharpFunc<Project, TreeProject>
    {
      public Model Model;

      internal ProjectTreeMapper(Model m)
      {
        this.Model = m;
      }

      public override TreeProject Invoke(Project p)
      {
        // Builds both branches of a project node: its themes expanded down to tasks, and its
        // sprints with planning lists and burndown data.
        return new TreeProject(ProjectInfo.GetDtoFromProject(this.Model, p), RepositoryInfo.GetTreeThemes(this.Model, ProjectInfo.ThemesInProject(p, this.Model)), RepositoryInfo.GetTreeSprints(this.Model, p, ProjectInfo.SprintsInProject(p, this.Model)));
      }
    }

    [Serializable]
    internal class ProjectPositionSelector : FSharpFunc<Project, int>
    {
      internal ProjectPositionSelector()
      {
      }

      /// <summary>
      /// Sort key for GetTreeProjects; ascending order puts the lowest Position first.
      /// </summary>
      public override int Invoke(Project p)
      {
        return p.Position;
      }
    }
  }
}
