using NUnit.Framework;
using Nutt.Actions;

namespace NuttTests
{
	[TestFixture]
	public class MutatorTest
	{
		[Test]
		public void StepsOverBlankAndCommentLinesUpToTheEnd()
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

		[Test]
		public void EachMutantDropsTheLineCurrentLineNames()
		{
			NuttAction.Mutator mutator = new NuttAction.Mutator("a\nb\nc");
			Assert.AreEqual("b\nc\n", mutator.NextMutatedSource);
			Assert.AreEqual(0, mutator.CurrentLine);
			Assert.AreEqual("a\nc\n", mutator.NextMutatedSource);
			Assert.AreEqual(1, mutator.CurrentLine);
			Assert.AreEqual("a\nb\n", mutator.NextMutatedSource);
			Assert.AreEqual(2, mutator.CurrentLine);
			Assert.IsFalse(mutator.HasNext);
		}
	}
}
