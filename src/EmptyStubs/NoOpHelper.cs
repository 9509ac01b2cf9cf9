/*
 * Declares a class whose Initialize method and both constructors have empty bodies and are never
 * inlined.
 */
using System.Runtime.CompilerServices;

namespace EmptyStubs
{
	internal class NoOpHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NoOpHelper()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static NoOpHelper()
		{
		}
	}
}
