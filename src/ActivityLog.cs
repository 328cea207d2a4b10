/*
 * Holds a list of Activity objects and an ActivityContext behind plain getters and setters. Lists
 * passed in are kept by reference, and the parameterless constructor starts with an empty list and
 * a null context.
 */
using System.Collections.Generic;

using PrileDex.Transmute.Bookmarks.Porting;

internal sealed class ActivityLog
{
	ActivityContext configuration;
	List<Activity> modules = new List<Activity>();

	public ActivityLog()
	{	}
	public ActivityLog(List<Activity> m)
	{
		modules = m;
	}
	public ActivityLog(List<Activity> m, ActivityContext cfg)
	{
		modules = m;
		configuration = cfg;
	}

	public List<Activity> GetActivities()
	{
		return modules;
	}
	public void SetActivities(List<Activity> m)
	{
		modules = m;
	}
	public ActivityContext GetContext()
	{
		return configuration;
	}
	public void SetContext(ActivityContext cfg)
	{
		configuration = cfg;
	}
}
