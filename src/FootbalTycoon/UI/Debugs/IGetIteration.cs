/*
 * Debug contract exposing one read-only integer, GetIteration.
 */
namespace FootbalTycoon.UI.Debugs
{
    public interface IGetIteration
    {
        int GetIteration { get; }
   }
}
