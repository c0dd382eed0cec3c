using System;
using System.Collections;
using FlexCel.XlsAdapter;

namespace FlexCel.Core
{
	/// <summary>
	/// Simple stack of strings
	/// </summary>
	internal class TStringStack
	{
		
		#region Variables
		/// <summary>
		/// Stores boxed strings, which Pop and Peek cast back.
		/// </summary>
		private Stack st;
		#endregion Variables
		
		#region Public Methods
		
		public TStringStack()
		{
			st = new Stack();
		}
		
		public int Count
		{
			get {return st.Count;}
		}
		
		public bool AtLeast(int ACount)
		{
			return st.Count >= ACount;
		}
		
		public virtual void Push(String s)
		{
			st.Push(s);
		}
		
		public String Pop()
		{
			return (String)st.Pop();
		}
		
		public String Peek()
		{
			return (String)st.Peek();
		}
		#endregion Public Methods

	}

	/// <summary>
	/// Keeps track of whitespaces inside formula
	/// </summary>
	internal class TFormulaStack: TStringStack
	{
		
		#region Variables
		/// <summary>Whitespace to be added after NEXT pushed token</summary>
		public String FmSpaces;

		/// <summary>Whitespace that will be pushed with next token</summary>
		public String FmPreSpaces;
		/// <summary>Whitespace that has been pushed with last token</summary>
		public String FmPostSpaces;
		#endregion Variables
		
		#region Public Methods
		
		public TFormulaStack()
		{
			FmSpaces = "";
			FmPreSpaces = "";
			FmPostSpaces = "";
		}

		/// <summary>
		/// Overrides default method to clear FmSpaces
		/// </summary>
		public override void Push(String s)
		{
			base.Push(s);
			FmSpaces = "";
			FmPreSpaces = "";
			FmPostSpaces = "";
		}
		#endregion Public Methods
	}

	/// <summary>
	/// Holds the count and kind of a whitespace inside a formula.
	/// </summary>
	internal class TWhiteSpace
	{
		/// <summary>
		/// Count is a byte, so a single entry holds at most 255 spaces.
		/// </summary>
		public byte Count;
		public FormulaAttr Kind;

		public TWhiteSpace() : base()
		{
			//empty
		}
	}

	/// <summary>
	/// Keeps track of whitespaces inside formula
	/// </summary>
	internal class TWhiteSpaceStack
	{
		#region Variables
		private System.Collections.Stack st;
		#endregion Variables
		
		#region Public Methods
		
		public TWhiteSpaceStack()
		{
			st = new Stack();
		}
		
		public int Count
		{
			get {return st.Count;}
		}
		
		public bool AtLeast(int ACount)
		{
			return st.Count >= ACount;
		}
		
		public virtual void Push(TWhiteSpace s)
		{
			st.Push(s);
		}
		
		public TWhiteSpace Pop()
		{
			return (TWhiteSpace)st.Pop();
		}
		
		public TWhiteSpace Peek()
		{
			return (TWhiteSpace)st.Peek();
		}
		#endregion Public Methods
	}
}
