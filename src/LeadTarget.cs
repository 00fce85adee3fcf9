/*
 * Defines a member-less class whose instances fill the session's Targets list.
 */
namespace Obsalin.Shared.Services.Outbounds
{
	public class LeadTarget
	{
	}
}
