/*
 * Names the two kinds of relation a limited functionality can have: a category or a command.
 */
namespace Valbeza.FunctionalitiesLimitation
{
	public enum EnumFunctionalityRelationType
	{
		Category,
		Command
	}
}
