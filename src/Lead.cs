/*
 * Defines a member-less class whose instances fill the session's Results list.
 */
namespace Obsalin.Shared.Services.Crm
{
	public class Lead
	{
	}
}
