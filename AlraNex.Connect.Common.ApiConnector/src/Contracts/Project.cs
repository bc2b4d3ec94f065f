/*
 * Mutable implementations of the project and project component contracts over a generic id type;
 * both start active with empty name strings.
 */
using System.Diagnostics;

namespace AlraNex.Connect.Common.ApiConnector.Contracts;

[DebuggerDisplay("DisplayName: {DisplayName}")]
public class Project<T> : IProject<T>
{
	public T Id { get; set; }
	public string Name { get; set; } = string.Empty;
	public string Url { get; set; } = string.Empty;
	/// <summary>
	/// A project named Alpha with Id 42 displays as "Alpha (42)"; derived classes may override
	/// this.
	/// </summary>
	public virtual string DisplayName => $"{Name} ({this.Id})";
	public bool IsActive { get; set; } = true;
}

[DebuggerDisplay("Id: {Id}, DisplayName: {DisplayName}")]
public class ProjectComponent<T> : IProjectComponent<T>
{
	public T Id { get; set; }
	public T ParentId { get; set; }
	public string Name { get; set; } = string.Empty;
	public string Type { get; set; } = string.Empty;
	public virtual string DisplayName => Name;
	public bool IsActive { get; set; } = true;
}
