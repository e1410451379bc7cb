/*
 * Generic predicate returning a bool for one item of type T, like Predicate<T>.
 */
namespace Manage
{
	public delegate bool Filtering<T>(T t);
}
