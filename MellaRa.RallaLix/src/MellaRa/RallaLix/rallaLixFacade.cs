/*
 * Defines four immutable F# record types for sprint, burndown, project and repository data. Each
 * keeps its values in readonly fields set once by the constructor and exposes them through
 * get-only properties whose CompilationMapping index fixes the record field order. A value is
 * changed by calling a Set method, which builds a new record from the current fields plus one
 * replacement and leaves the original as it was. SprintDto and ProjectDto check some fields inline
 * and pass the rest of equality and hashing to helpers in Equality, while BurndownDto and
 * RepositoryDto compare and hash every field themselves. RepositoryDto alone is also ordered, by
 * Name then Storage.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.FSharp.Core;

namespace MellaRa.RallaLix
{
  /// <summary>
  /// Immutable sprint record with eighteen fields. A new field has to be threaded through the
  /// constructor and every Set method, or copies made by those methods will drop it.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class SprintDto : IEquatable<SprintDto>, IStructuralEquatable
  {
    internal readonly string sprintIdentifier;
    internal readonly string sprintTitle;
    internal readonly string sprintSummary;
    internal readonly int sprintOrder;
    /// <summary>
    /// Nullable, so null means no available hours were given; F# generic equality in Equals treats
    /// two nulls as equal.
    /// </summary>
    internal readonly int? availableHoursValue;
    /// <summary>
    /// Stored by reference exactly as passed and never copied. Every Set method except
    /// SetWorkingDays hands on the same reference, so a mutable collection changed by its owner
    /// changes every record that shares it.
    /// </summary>
    internal readonly IEnumerable<DateTime> workingDayList;
    internal readonly string projectName;
    internal readonly StateEnum stateValue;
    internal readonly int progressPercent;
    /// <summary>
    /// Start, end and completion dates are optional and kept as null when absent.
    /// </summary>
    internal readonly DateTime? startDate;
    internal readonly DateTime? endDate;
    internal readonly int storyCount;
    internal readonly int storiesDoneCount;
    /// <summary>
    /// Point and hour totals are nullable, while the two story counts are plain ints that can't be
    /// null.
    /// </summary>
    internal readonly int? pointTotal;
    internal readonly int? pointsDoneTotal;
    internal readonly int? hourTotal;
    internal readonly int? hoursDoneTotal;
    internal readonly DateTime? completedDate;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Id
    {
      get { return sprintIdentifier; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name
    {
      get { return sprintTitle; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Description
    {
      get { return sprintSummary; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int Position
    {
      get { return sprintOrder; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int? AvailableHours
    {
      get { return availableHoursValue; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public IEnumerable<DateTime> WorkingDays
    {
      get { return workingDayList; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public string Project
    {
      get { return projectName; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public StateEnum State
    {
      get { return stateValue; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public int Progress
    {
      get { return progressPercent; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public DateTime? Start
    {
      get { return startDate; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public DateTime? End
    {
      get { return endDate; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public int NrStories
    {
      get { return storyCount; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public int NrStoriesDone
    {
      get { return storiesDoneCount; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 13)]
    public int? Points
    {
      get { return pointTotal; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 14)]
    public int? PointsDone
    {
      get { return pointsDoneTotal; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 15)]
    public int? Hours
    {
      get { return hourTotal; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 16)]
    public int? HoursDone
    {
      get { return hoursDoneTotal; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 17)]
    public DateTime? Completed
    {
      get { return completedDate; }
    }

    /// <summary>
    /// Assigns each argument to its field with no validation: nulls, negative counts and a done
    /// count above its total are all stored as passed.
    /// </summary>
    public SprintDto(string id, string name, string description, int position, int? availableHours, IEnumerable<DateTime> workingDays, string project, StateEnum state, int progress, DateTime? start, DateTime? end, int nrStories, int nrStoriesDone, int? points, int? pointsDone, int? hours, int? hoursDone, DateTime? completed)
    {
      this.sprintIdentifier = id;
      this.sprintTitle = name;
      this.sprintSummary = description;
      this.sprintOrder = position;
      this.availableHoursValue = availableHours;
      this.workingDayList = workingDays;
      this.projectName = project;
      this.stateValue = state;
      this.progressPercent = progress;
      this.startDate = start;
      this.endDate = end;
      this.storyCount = nrStories;
      this.storiesDoneCount = nrStoriesDone;
      this.pointTotal = points;
      this.pointsDoneTotal = pointsDone;
      this.hourTotal = hours;
      this.hoursDoneTotal = hoursDone;
      this.completedDate = completed;
    }

    /// <summary>
    /// The hash comes entirely from Equality.SprintDtoEquality.GetSprintDtoHashCode, which receives
    /// the caller's comparer, this record and a null third argument.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) {
        return Equality.SprintDtoEquality.GetSprintDtoHashCode(comp, this, null);
      }
      return 0;
    }

    /// <summary>
    /// Routes plain hashing through the comparer overload with
    /// LanguagePrimitives.GenericEqualityComparer, so both hashing entry points share one path.
    /// </summary>
    public override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// A null or non-SprintDto argument gives false. Otherwise no field is checked here, and the
    /// whole comparison under comp is left to Equality.SprintDtoEquality.EqualsSprintDto.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null) {
        SprintDto c = obj as SprintDto;
        if (c != null) {
          return Equality.SprintDtoEquality.EqualsSprintDto(this, c, comp, null);
        } else
          return false;
      } else
        return obj == null;
    }

    /// <summary>
    /// Copy-and-replace: returns a new record that differs only in Name. For example, SetName("B")
    /// on a record named "A" yields a second record named "B", while the first still reads "A".
    /// </summary>
    public SprintDto SetName(string n)
    {
      return new SprintDto(sprintIdentifier, n, sprintSummary, sprintOrder, availableHoursValue, workingDayList, projectName, stateValue, progressPercent, startDate, endDate, storyCount, storiesDoneCount, pointTotal, pointsDoneTotal, hourTotal, hoursDoneTotal, completedDate);
    }

    /// <summary>
    /// Same pattern as SetName, replacing only Description.
    /// </summary>
    public SprintDto SetDescription(string d)
    {
      return new SprintDto(sprintIdentifier, sprintTitle, d, sprintOrder, availableHoursValue, workingDayList, projectName, stateValue, progressPercent, startDate, endDate, storyCount, storiesDoneCount, pointTotal, pointsDoneTotal, hourTotal, hoursDoneTotal, completedDate);
    }

    /// <summary>
    /// Replaces only Position. No other record is renumbered, so keeping positions unique is left
    /// to the caller.
    /// </summary>
    public SprintDto SetPosition(int p)
    {
      return new SprintDto(sprintIdentifier, sprintTitle, sprintSummary, p, availableHoursValue, workingDayList, projectName, stateValue, progressPercent, startDate, endDate, storyCount, storiesDoneCount, pointTotal, pointsDoneTotal, hourTotal, hoursDoneTotal, completedDate);
    }

    /// <summary>
    /// Passing null clears the available hours in the copy; the receiver keeps its value.
    /// </summary>
    public SprintDto SetAvailableHours(int? h)
    {
      return new SprintDto(sprintIdentifier, sprintTitle, sprintSummary, sprintOrder, h, workingDayList, projectName, stateValue, progressPercent, startDate, endDate, storyCount, storiesDoneCount, pointTotal, pointsDoneTotal, hourTotal, hoursDoneTotal, completedDate);
    }

    /// <summary>
    /// The copy holds w itself rather than a copy of it, so later changes to w show through the new
    /// record.
    /// </summary>
    public SprintDto SetWorkingDays(IEnumerable<DateTime> w)
    {
      return new SprintDto(sprintIdentifier, sprintTitle, sprintSummary, sprintOrder, availableHoursValue, w, projectName, stateValue, progressPercent, startDate, endDate, storyCount, storiesDoneCount, pointTotal, pointsDoneTotal, hourTotal, hoursDoneTotal, completedDate);
    }

    /// <summary>
    /// Checks eight fields inline, Id through State, and stops at the first mismatch. Strings use
    /// static string.Equals, which is ordinal and treats null as equal to null. Only when all eight
    /// match is the result left to Equality.SprintDtoEquality.EqualsSprintDtoDefault.
    /// </summary>
    public bool Equals(SprintDto obj)
    {
      if (this != null) {
        if (obj != null) {
          // For WorkingDays, F# generic equality compares arrays item by item, but other sequence
          // types fall back to their own Equals. Two distinct lists holding the same dates can
          // therefore compare unequal.
          if (string.Equals(this.sprintIdentifier, obj.sprintIdentifier) && string.Equals(this.sprintTitle, obj.sprintTitle) && string.Equals(this.sprintSummary, obj.sprintSummary) && this.sprintOrder == obj.sprintOrder && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(this.availableHoursValue, obj.availableHoursValue) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IEnumerable<DateTime>>(this.workingDayList, obj.workingDayList) && string.Equals(this.projectName, obj.projectName) && this.stateValue == obj.stateValue)
            return Equality.SprintDtoEquality.EqualsSprintDtoDefault(this, obj, null);
          else
            return false;
        } else
          return false;
      } else
        return obj == null;
    }

    /// <summary>
    /// Any argument that is not a SprintDto, null included, is unequal; a SprintDto goes on to the
    /// typed Equals.
    /// </summary>
    public override bool Equals(object obj)
    {
      SprintDto c = obj as SprintDto;
      if (c != null)
        return Equals(c);
      else
        return false;
    }
  }

  /// <summary>
  /// Immutable burndown record with four fields. It has no Set methods, so every change means
  /// building a new record through the constructor.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class BurndownDto : IEquatable<BurndownDto>, IStructuralEquatable
  {
    internal readonly int dayCount;
    internal readonly int hourCount;
    /// <summary>
    /// The result series is held by reference. Whether two records with equal values compare equal
    /// depends on the sequence's runtime type, as noted at Equals.
    /// </summary>
    internal readonly IEnumerable<int> resultValues;
    internal readonly DateTime? lastDayDate;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Days
    {
      get { return dayCount; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int Hours
    {
      get { return hourCount; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public IEnumerable<int> Results
    {
      get { return resultValues; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public DateTime? LastDay
    {
      get { return lastDayDate; }
    }

    public BurndownDto(int days, int hours, IEnumerable<int> results, DateTime? lastDay)
    {
      this.dayCount = days;
      this.hourCount = hours;
      this.resultValues = results;
      this.lastDayDate = lastDay;
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) {
        int c = 0;
        // Folds the fields in reverse order, LastDay first and Days last, each step setting c =
        // -1640531527 + (fieldHash + (c << 6) + (c >> 2)). The arithmetic wraps in C#'s default
        // unchecked context. Example: c starts at 0, both shifts of 0 are 0, so the first step
        // gives -1640531527 plus the LastDay hash.
        c = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime?>(comp, this.LastDay) + ((c << 6) + (c >> 2)));
        c = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IEnumerable<int>>(comp, this.Results) + ((c << 6) + (c >> 2)));
        // Hours and Days enter as their raw int values. In the last step, Days = 5 adds exactly 5
        // to the shifted running value before the constant is added.
        c = -1640531527 + (this.Hours + ((c << 6) + (c >> 2)));
        c = -1640531527 + (this.Days + ((c << 6) + (c >> 2)));
        return c;
      }
      return 0;
    }

    public override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares Days, Hours, Results and LastDay in that order, the last two under comp, and stops
    /// at the first difference. A null or non-BurndownDto argument is unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null) {
        BurndownDto c = obj as BurndownDto;
        if (c != null) {
          return this.Days == c.Days && (this.Hours == c.Hours && (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IEnumerable<int>>(comp, this.Results, c.Results) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime?>(comp, this.LastDay, c.LastDay)));
        } else
          return false;
      } else
        return obj == null;
    }

    /// <summary>
    /// Uses the same field order as the comparer overload, but with F# equivalence-relation
    /// equality in place of a supplied comparer.
    /// </summary>
    public bool Equals(BurndownDto obj)
    {
      if (this != null) {
        if (obj != null) {
          if (this.Days == obj.Days && (this.Hours == obj.Hours && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IEnumerable<int>>(this.Results, obj.Results) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime?>(this.LastDay, obj.LastDay)))) {
            return true;
          }
          return false;
        }
        return false;
      }
      // Reached only on the this-is-null branch, where null equals null.
      return obj == null;
    }

    public override bool Equals(object obj)
    {
      BurndownDto c = obj as BurndownDto;
      if (c != null) {
        return Equals(c);
      }
      return false;
    }
  }

  /// <summary>
  /// Immutable project record with sixteen fields. Set methods exist only for Name, Description,
  /// Position, Start and End; any other field changes only through the constructor.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ProjectDto : IEquatable<ProjectDto>, IStructuralEquatable
  {
    internal readonly string projectIdentifier;
    internal readonly string projectTitle;
    internal readonly string projectSummary;
    internal readonly int projectOrder;
    internal readonly DateTime? projectStartDate;
    internal readonly DateTime? projectEndDate;
    internal readonly StateEnum projectStateValue;
    internal readonly int projectProgressPercent;
    internal readonly int themeCount;
    internal readonly int epicCount;
    internal readonly int projectStoryCount;
    internal readonly int projectStoriesDoneCount;
    internal readonly int? projectPointTotal;
    internal readonly int? projectPointsDoneTotal;
    /// <summary>
    /// PointsGone and DaysGone are plain ints, unlike the nullable Points and PointsDone, so they
    /// always hold a number.
    /// </summary>
    internal readonly int pointsGoneCount;
    internal readonly int daysGoneCount;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Id
    {
      get { return projectIdentifier; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name
    {
      get { return projectTitle; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Description
    {
      get { return projectSummary; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int Position
    {
      get { return projectOrder; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public DateTime? Start
    {
      get { return projectStartDate; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public DateTime? End
    {
      get { return projectEndDate; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public StateEnum State
    {
      get { return projectStateValue; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public int Progress
    {
      get { return projectProgressPercent; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public int NrThemes
    {
      get { return themeCount; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public int NrEpics
    {
      get { return epicCount; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public int NrStories
    {
      get { return projectStoryCount; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public int NrStoriesDone
    {
      get { return projectStoriesDoneCount; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public int? Points
    {
      get { return projectPointTotal; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 13)]
    public int? PointsDone
    {
      get { return projectPointsDoneTotal; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 14)]
    public int PointsGone
    {
      get { return pointsGoneCount; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 15)]
    public int DaysGone
    {
      get { return daysGoneCount; }
    }

    /// <summary>
    /// Stores each argument in order with no validation; for example, an End before Start is
    /// accepted.
    /// </summary>
    public ProjectDto(string id, string name, string description, int position, DateTime? start, DateTime? end, StateEnum state, int progress, int nrThemes, int nrEpics, int nrStories, int nrStoriesDone, int? points, int? pointsDone, int pointsGone, int daysGone)
    {
      this.projectIdentifier = id;
      this.projectTitle = name;
      this.projectSummary = description;
      this.projectOrder = position;
      this.projectStartDate = start;
      this.projectEndDate = end;
      this.projectStateValue = state;
      this.projectProgressPercent = progress;
      this.themeCount = nrThemes;
      this.epicCount = nrEpics;
      this.projectStoryCount = nrStories;
      this.projectStoriesDoneCount = nrStoriesDone;
      this.projectPointTotal = points;
      this.projectPointsDoneTotal = pointsDone;
      this.pointsGoneCount = pointsGone;
      this.daysGoneCount = daysGone;
    }

    /// <summary>
    /// The hash is produced wholly by Equality.ProjectDtoComparer.ProjectDtoHash, passed comp, this
    /// record and null.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) {
        return Equality.ProjectDtoComparer.ProjectDtoHash(comp, this, null);
      }
      return 0;
    }

    public override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks Id, Name, Description, Position, Start, End and State here, with Start and End
    /// compared through comp. Only if all seven match is ProjectDtoEqualsWithComparer called to
    /// settle the result.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null) {
        ProjectDto c = obj as ProjectDto;
        if (c != null) {
          if (string.Equals(this.Id, c.Id) && string.Equals(this.Name, c.Name) && string.Equals(this.Description, c.Description) && this.Position == c.Position && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime?>(comp, this.Start, c.Start) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime?>(comp, this.End, c.End) && this.State == c.State)
            return Equality.ProjectDtoComparer.ProjectDtoEqualsWithComparer(this, c, comp, null);
          else
            return false;
        } else
          return false;
      } else
        return obj == null;
    }

    /// <summary>
    /// Returns a new record with Name replaced; every other field is carried over unchanged.
    /// </summary>
    public ProjectDto SetName(string n)
    {
      return new ProjectDto(projectIdentifier, n, projectSummary, projectOrder, projectStartDate, projectEndDate, projectStateValue, projectProgressPercent, themeCount, epicCount, projectStoryCount, projectStoriesDoneCount, projectPointTotal, projectPointsDoneTotal, pointsGoneCount, daysGoneCount);
    }

    /// <summary>
    /// Replaces only Description in the copy.
    /// </summary>
    public ProjectDto SetDescription(string d)
    {
      return new ProjectDto(projectIdentifier, projectTitle, d, projectOrder, projectStartDate, projectEndDate, projectStateValue, projectProgressPercent, themeCount, epicCount, projectStoryCount, projectStoriesDoneCount, projectPointTotal, projectPointsDoneTotal, pointsGoneCount, daysGoneCount);
    }

    /// <summary>
    /// Replaces only Position; no other project's position is adjusted.
    /// </summary>
    public ProjectDto SetPosition(int p)
    {
      return new ProjectDto(projectIdentifier, projectTitle, projectSummary, p, projectStartDate, projectEndDate, projectStateValue, projectProgressPercent, themeCount, epicCount, projectStoryCount, projectStoriesDoneCount, projectPointTotal, projectPointsDoneTotal, pointsGoneCount, daysGoneCount);
    }

    /// <summary>
    /// Replaces only Start and keeps End, with no check that the new start comes before it.
    /// </summary>
    public ProjectDto SetStart(DateTime? d)
    {
      return new ProjectDto(projectIdentifier, projectTitle, projectSummary, projectOrder, d, projectEndDate, projectStateValue, projectProgressPercent, themeCount, epicCount, projectStoryCount, projectStoriesDoneCount, projectPointTotal, projectPointsDoneTotal, pointsGoneCount, daysGoneCount);
    }

    /// <summary>
    /// Replaces only End, again with no ordering check against Start.
    /// </summary>
    public ProjectDto SetEnd(DateTime? d)
    {
      return new ProjectDto(projectIdentifier, projectTitle, projectSummary, projectOrder, projectStartDate, d, projectStateValue, projectProgressPercent, themeCount, epicCount, projectStoryCount, projectStoriesDoneCount, projectPointTotal, projectPointsDoneTotal, pointsGoneCount, daysGoneCount);
    }

    /// <summary>
    /// The typed overload checks six fields inline, Id through End; State is not among them. Only
    /// after those match is the result left to Equality.ProjectDtoComparer.ProjectDtoEquals.
    /// </summary>
    public bool Equals(ProjectDto obj)
    {
      if (this != null) {
        if (obj != null) {
          if (string.Equals(this.projectIdentifier, obj.projectIdentifier) && string.Equals(this.projectTitle, obj.projectTitle) && string.Equals(this.projectSummary, obj.projectSummary) && this.projectOrder == obj.projectOrder && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime?>(this.projectStartDate, obj.projectStartDate) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime?>(this.projectEndDate, obj.projectEndDate))
            return Equality.ProjectDtoComparer.ProjectDtoEquals(this, obj, null);
          else
            return false;
        } else
          return false;
      } else
        return obj == null;
    }

    /// <summary>
    /// A non-ProjectDto or null argument is unequal; otherwise the typed overload decides.
    /// </summary>
    public override bool Equals(object obj)
    {
      ProjectDto c = obj as ProjectDto;
      if (c != null)
        return Equals(c);
      else
        return false;
    }
  }

  /// <summary>
  /// Immutable name and storage pair that is both equatable and ordered. Ordering and equality both
  /// use ordinal string rules, so "repo" and "Repo" are distinct and sort by character code.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class RepositoryDto : IEquatable<RepositoryDto>, IStructuralEquatable, IComparable<RepositoryDto>, IComparable, IStructuralComparable
  {
    internal readonly string repositoryName;
    internal readonly string storagePath;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Name
    {
      get { return repositoryName; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Storage
    {
      get { return storagePath; }
    }

    public RepositoryDto(string name, string storage)
    {
      this.repositoryName = name;
      this.storagePath = storage;
    }

    /// <summary>
    /// Orders by Name, then Storage, each with string.CompareOrdinal. A non-zero difference is
    /// returned as is rather than normalized to -1 or 1, so callers should test only the sign.
    /// Example: Name "a" against "b" gives a negative value and Storage is never examined; equal
    /// names fall through to comparing Storage.
    /// </summary>
    public int CompareTo(RepositoryDto obj)
    {
      if (this != null) {
        // A null argument sorts before any record, so x.CompareTo(null) returns 1.
        if (obj != null) {
          int d = string.CompareOrdinal(this.Name, obj.Name);
          if (d < 0)
            return d;
          if (d > 0)
            return d;
          else
            return string.CompareOrdinal(this.Storage, obj.Storage);
        } else
          return 1;
      } else {
        // Only the this-is-null branch reaches here: a non-null argument sorts after it, and two
        // nulls tie at 0.
        if (obj != null)
          return -1;
        else
          return 0;
      }
    }

    /// <summary>
    /// Casts without a type check. A non-RepositoryDto argument throws InvalidCastException, while
    /// null passes the cast and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return CompareTo((RepositoryDto)obj);
    }

    /// <summary>
    /// Repeats the typed ordering and never consults comp, so the result is the same for any
    /// comparer; the cast throws on a foreign type.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      RepositoryDto c = (RepositoryDto)obj;
      if (this != null) {
        if (c != null) {
          int d = string.CompareOrdinal(this.Name, c.Name);
          if (d < 0)
            return d;
          if (d > 0)
            return d;
          else
            return string.CompareOrdinal(this.Storage, c.Storage);
        } else
          return 1;
      } else {
        if (c != null)
          return -1;
        else
          return 0;
      }
    }

    /// <summary>
    /// Mixes Storage and then Name with the same fold as BurndownDto, using each string's own
    /// GetHashCode and counting null as 0; comp is not used. With Storage null, the first step
    /// leaves c at -1640531527. On .NET Core, string hashes differ between process runs, so these
    /// values mean something only within one run.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) {
        int c = 0;
        c = -1640531527 + ((this.Storage == null ? 0 : this.Storage.GetHashCode()) + ((c << 6) + (c >> 2)));
        c = -1640531527 + ((this.Name == null ? 0 : this.Name.GetHashCode()) + ((c << 6) + (c >> 2)));
        return c;
      }
      return 0;
    }

    public override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Ordinal match on Name, then on Storage; comp is ignored. A null or non-RepositoryDto
    /// argument is unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null) {
        RepositoryDto c = obj as RepositoryDto;
        if (c != null) {
          if (string.Equals(this.Name, c.Name)) {
            return string.Equals(this.Storage, c.Storage);
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return obj == null;
      }
    }

    /// <summary>
    /// Returns a new pair with Name replaced and the same Storage. There is no Set method for
    /// Storage, so a new path needs the constructor.
    /// </summary>
    public RepositoryDto SetName(string n)
    {
      return new RepositoryDto(n, storagePath);
    }

    /// <summary>
    /// Equal exactly when both strings match ordinally, with null matching null. This agrees with
    /// CompareTo, which returns 0 for the same two strings.
    /// </summary>
    public bool Equals(RepositoryDto obj)
    {
      if (this != null) {
        if (obj != null) {
          if (string.Equals(this.repositoryName, obj.repositoryName)) {
            if (string.Equals(this.storagePath, obj.storagePath))
              return true;
            else
              return false;
          } else
            return false;
        } else
          return false;
      } else
        return obj == null;
    }

    /// <summary>
    /// A non-RepositoryDto or null argument is unequal; otherwise the typed Equals decides.
    /// </summary>
    public override bool Equals(object obj)
    {
      RepositoryDto c = obj as RepositoryDto;
      if (c != null)
        return Equals(c);
      else
        return false;
    }
  }
}
