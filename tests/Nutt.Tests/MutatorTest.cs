/*
 * Checks that the mutator yields one source per code line with that line removed, and reports its
 * zero-based index.
 */
using NUnit.Framework;
using Nutt.Actions;

namespace NuttTests
{
	[TestFixture]
	public class MutatorTest
	{
		[Test]
		public void StepsOverBlankAndCommentLinesAndDropsTheLineCurrentLineNames()
		{
			NuttAction.Mutator mutator = new NuttAction.Mutator("a\n\n  // b\nc\r\n \n// d\n");
			Assert.IsTrue(mutator.HasNext);
			Assert.AreEqual("\n  // b\nc\r\n \n// d\n\n", mutator.NextMutatedSource);
			Assert.AreEqual(0, mutator.CurrentLine);
			Assert.IsTrue(mutator.HasNext);
			Assert.AreEqual("a\n\n  // b\n \n// d\n\n", mutator.NextMutatedSource);
			Assert.AreEqual(3, mutator.CurrentLine);
			Assert.IsFalse(mutator.HasNext);
		}
	}
}
