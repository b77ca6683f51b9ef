/*
 * Declares a delegate type for callbacks taking one string.
 */
namespace NCover
{
	public delegate void Message(string x);
}
