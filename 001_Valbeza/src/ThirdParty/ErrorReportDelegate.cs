/*
 * Callback that receives an error message as a string.
 */
namespace Valbeza.ThirdParty
{
    public delegate void ErrorReporter(string message);
}
