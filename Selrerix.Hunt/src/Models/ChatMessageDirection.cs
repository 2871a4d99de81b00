/*
 * Two chat message directions, Income and Outcome; Income is zero.
 */
namespace Selrerix.Hunt.Models
{
    public enum ChatMessageDirection
    {
        Income,
        Outcome
    }
}
