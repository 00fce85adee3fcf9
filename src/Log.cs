/*
 * Defines a member-less class whose instances fill the session's Logs list.
 */
namespace Obsalin.Shared.Infrastructure
{
	public class Log
	{
	}
}
