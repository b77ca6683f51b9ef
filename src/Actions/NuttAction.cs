/*
 * Checks that a class source and its NUnit test source compile together, then drops each
 * non-blank, non-comment line of the class in turn and recompiles. Each line is reported through
 * Info, prefixed "X" if the class still compiles without it or a space if not. Mutator holds the
 * split lines and a cursor: HasNext moves the cursor past skippable lines, and NextMutatedSource
 * steps it once more and rebuilds the source without that line. The compiler objects are static
 * and shared by all instances. progress must be set before Execute runs.
 */
using System;
using System.IO;
using System.Text;

using Microsoft.CSharp;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Windows.Forms;

using Message = NCover.Message;

namespace Nutt.Actions
{
	public class NuttAction
	{
		public string ClassSource;
		public string TestSource;
		
		public ProgressBar progress;
		
		/// <summary>
		/// Defaults to a no-op so Execute can report even when no callback is attached.
		/// </summary>
		public Message Info = new Message(StubInfo);
		

		private static CSharpCodeProvider cSharpCompiler;
		private static ICodeCompiler compiler;
		private static CompilerParameters compileParameters;
		
		static NuttAction()
		{
			cSharpCompiler = new CSharpCodeProvider();
			compiler = cSharpCompiler.CreateCompiler();
			compileParameters = new CompilerParameters();
		}

		private static void StubInfo(string x) {}
		
		/// <summary>
		/// Reads the whole file as soon as the property is set, so a bad path throws here rather
		/// than in Execute.
		/// </summary>
		public string ClassFilename
		{
			set
			{
				ClassSource = File.ReadAllText(value);
			}
		}
		
		public string TestFilename
		{
			set
			{
				TestSource = File.ReadAllText(value);
			}
		}
		//
		// Executes the task
		//
		public void Execute()
		{
			if (Compiles(ClassSource, TestSource))
			{
				Info("Starting testing...");
				Mutator mutator = new Mutator(ClassSource);
				progress.Minimum = 0;
				// CurrentLine never exceeds Lines.Length - 1, so the bar stops one step short of
				// full.
				progress.Maximum = mutator.Lines.Length;
				// HasNext must be checked before each NextMutatedSource, because it is what skips
				// blank and comment lines.
				while (mutator.HasNext)
				{
					string mutatedSource = mutator.NextMutatedSource;
					progress.Value = mutator.CurrentLine;
					if (Compiles(mutatedSource, TestSource))
						Info("X"+mutator.Lines[mutator.CurrentLine]);
					else
						Info(" "+mutator.Lines[mutator.CurrentLine]);
				}
			}
			else
				Info("Doesn't compile");
		}
		
		private bool Compiles(params string[] code)
		{
			compileParameters.GenerateInMemory = true;
			compileParameters.TreatWarningsAsErrors = true;
			compileParameters.ReferencedAssemblies.Add(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nunit.framework.dll"));
			
			//Make the compiler do it's magic
			CompilerResults results = compiler.CompileAssemblyFromSourceBatch(compileParameters, code);
			// Warnings count as errors, so a source that only raises warnings is treated as not
			// compiling.
			return results.Errors.Count == 0;
		}

		public class Mutator
		{
			public readonly string[] Lines;

			public Mutator(string source)
			{
				// With CRLF input each line keeps its '\r', which Trim removes for the skip
				// checks.
				Lines = source.Split('\n');
			}

			private int _missLine = -1;
			
			public int CurrentLine
			{
				get { return _missLine; }
			}

			public bool HasNext
			{
				get
				{
					SkipUnsuitable();
					return _missLine+1 < Lines.Length;
				}
			}

			/// <summary>
			/// For lines ["a", "", "b"], after "a" is dropped the cursor is 0, and this moves it to
			/// 1 so the next mutation removes "b".
			/// </summary>
			private void SkipUnsuitable()
			{
				if (_missLine + 1 >= Lines.Length)
					return;
				string line = Lines[_missLine+1].Trim();
				while (line == String.Empty || line.StartsWith("//"))
				{
					_missLine++;
					if (_missLine + 1 >= Lines.Length)
						return;
					line = Lines[_missLine+1].Trim();
				}
			}

			public string NextMutatedSource
			{
				get
				{
					StringBuilder result = new StringBuilder();
					_missLine = _missLine + 1;
					for (int i = 0; i < Lines.Length; i++)
					{
						if (i == _missLine)
						{
							continue;
						}
						result.Append(Lines[i]).Append('\n');
					}
					return result.ToString();
				}
			}
		}
		
	}
}
