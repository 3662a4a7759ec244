// Stand-in for the local-notifications plugin: there are no device notifications here, so Set schedules nothing.
public static class Notifications
{
	public static void Set()
	{
	}
}
