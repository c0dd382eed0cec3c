/*
 * Turns an A1-style formula string into a list of evaluation tokens, then evaluates that list
 * against a workbook. The base parser reads the text and calls the AddParsed overrides here. Each
 * override appends a token to FParsedData through Push: literals become data tokens, operators and
 * separators become operator tokens, and functions are picked by their index. Parse must run
 * before Evaluate, since Parse creates the list and Evaluate raises an internal error when it is
 * missing. Unrecognised operators, separators or functions either raise an error or add an
 * unsupported token, depending on whether formula text was supplied.
 */
using System;
using FlexCel.Render;
using System.IO;
using FlexCel.Core;


namespace FlexCel.Core
{
	/// <summary>
	/// Implements the base parser's output hooks so that each parsed element becomes a token
	/// appended to FParsedData, which Evaluate later runs.
	/// </summary>
	internal class TEvaluateFormula: TBaseParseString
	{
        #region Variables
        /// <summary>
        /// Token list filled during Parse and consumed by Evaluate; it stays null until Parse has
        /// been called.
        /// </summary>
        protected TParsedTokenList FParsedData;
        /// <summary>
        /// Workbook handed to reference, separator and lookup-style tokens, and used for recording
        /// unsupported functions.
        /// </summary>
        protected ExcelFile Xls;
        readonly string FormulaText;
		/// <summary>
		/// Sheet passed to every reference token and to the INDIRECT-style token built for function
		/// index 148.
		/// </summary>
		protected int SheetIndex;
		/// <summary>
		/// Row and column are used only when building the tokens for function indexes 8 and 9.
		/// </summary>
		readonly int CurrentRow;
		readonly int CurrentCol;
        #endregion

        #region Constructor
        /// <summary>
        /// The base is given TFmReturnType.Value and null. The same text is kept in FormulaText for
        /// error messages and as the list's debug text.
        /// </summary>
        public TEvaluateFormula(string FormulaA1, ExcelFile aXls, int aSheetIndex, int aCurrentRow, int aCurrentCol)
			: base(FormulaA1, TFmReturnType.Value, null)
		{
			FormulaText = FormulaA1;
            Xls = aXls;
            SheetIndex = aSheetIndex;
			CurrentRow = aCurrentRow;
			CurrentCol = aCurrentCol;
        }
        #endregion

        #region Errors
        void Error(FlxErr msg, int ErrorPos)
        {
            // With formula text set, the error is raised with the message and the text. With null
            // text, an unsupported token carrying ErrorPos is appended instead and the method
            // returns normally, so parsing goes on and the problem stays inside the token list.
            if (FormulaText != null) FlxMessages.ThrowException(msg, FormulaText);
            else Push(new TUnsupportedToken(ErrorPos));
        }

        void Error(FlxErr msg, int ErrorPos, params object[] parameters)
        {
            // Unlike the other overload, this one passes the caller's parameters to the message
            // rather than FormulaText. AddParsedFormula uses it to supply both the function name
            // and the formula text.
            if (FormulaText != null) FlxMessages.ThrowException(msg, parameters);
            else Push(new TUnsupportedToken(ErrorPos));
        }
        #endregion

        //these functions actually don't register the operators, but build a tree.
        #region conversions
        protected override void ConvertLastRefValueType(TFmReturnType RefMode, bool ForcedArrayClass, bool IgnoreArray)
        {
            //no conversions here.
        }

        protected override bool LastIsReference()
        {
            // Always reports that the last parsed item is not a reference, whatever was pushed.
            return false;
        }
        #endregion

        #region AddParsed
        protected override void AddParsedUInt16 (int w)
		{
				// Integer literals are widened to double before wrapping, so 5 becomes a data
				// token holding 5.0, the same type as other numeric literals.
				AddParsedData((double)w);
        }

        protected override void AddParsed (double d)
		{
				AddParsedData(d);
        }

        protected override void AddParsed(string s)
        {
                AddParsedData(s);
        }

        protected override void AddParsed (bool b)
		{
				AddParsedData(b);
        }

        protected override void AddParsed(TFlxFormulaErrorValue err)
        {
            AddParsedData(err);
        }

		    protected override void AddParsedName (int NamePos)
		    {
			}

		    protected override void AddParsedRef (int Rw1, int grBit1)
		    {
                // The low byte of grBit1 goes in alongside the row, and each flag is true when its
                // bit is clear. For example, grBit1 = 0x8003 yields 3, with the first flag false
                // and the second true.
                Push(new TRefToken(Rw1, grBit1 & 0xff, (grBit1 & 0x8000) == 0, (grBit1 & 0x4000) == 0, Xls, SheetIndex));
			}

		    protected override void AddParsedArea (int Rw1, int Rw2, int grBit1, int grBit2)
		    {
                // Both corners are unpacked the same way. For example, grBit2 = 0x4005 gives 5,
                // with the first flag true and the second false, while grBit1 is decoded
                // independently.
                Push(new TAreaToken(Rw1, grBit1 & 0xff, (grBit1 & 0x8000) == 0, (grBit1 & 0x4000) == 0,
								Rw2, grBit2 & 0xff, (grBit2 & 0x8000) == 0, (grBit2 & 0x4000) == 0, Xls, SheetIndex));
			}

		    protected override void AddParsed3dRef(string ExternSheet, int Rw1, int grBit1)
		    {
                // As in the 2D reference methods, the two flags here are passed as true when bits
                // 0x8000 and 0x4000 are clear. Keep that polarity in step with what TRef3dToken
                // expects.
                Push(new TRef3dToken(ExternSheet, Rw1, grBit1 & 0xff, ((grBit1 & 0x8000) == 0), ((grBit1 & 0x4000) == 0), Xls, SheetIndex));
			}

		    protected override void AddParsed3dArea(string ExternSheet, int Rw1, int Rw2, int grBit1, int grBit2)
		    {
                // The bit unpacking matches the 2D area. The external sheet string goes to the
                // token unchanged, together with the workbook and the current SheetIndex.
                Push(new T3dAreaToken(ExternSheet, Rw1, grBit1 & 0xff, (grBit1 & 0x8000) == 0, (grBit1 & 0x4000) == 0,
								Rw2, grBit2 & 0xff, (grBit2 & 0x8000) == 0, (grBit2 & 0x4000) == 0, Xls, SheetIndex));
		}

		protected override void AddParsedSpace(byte Count, byte Kind)
		{
			//Ignore Spaces
		}

		protected override void AddParsedParen()
		{
            // A parenthesis adds no token of its own; only PopWhiteSpace runs here.
            PopWhiteSpace();
		}

		protected override void AddParsedSep (byte b)
		{
            // The separator byte is read as a ptg value, and only three values are accepted.
            switch ((ptg)b)
            {
                case ptg.Isect:
                        Push(new TISectToken(Xls));
                    break;
                case ptg.Union:
                        // The union token is a shared singleton, while intersection and range
                        // tokens are created fresh with the workbook.
                        Push(TUnionToken.Instance);
                    break;
                case ptg.Range:
                        Push(new TRangeToken(Xls));
                    break;
                default:
                        // Any other separator byte goes to Error with position 2, so it raises an
                        // error or appends an unsupported token depending on FormulaText.
                        Error(FlxErr.ErrFormulaInvalid, 2);
                    break;
            }
		}

		protected override void AddParsedOp(TOperator op)
		{
			// Each recognised operator maps to a shared singleton token, so no operator token
			// carries per-formula state.
			switch (op)
			{
                case TOperator.Neg:
                            Push(TNegToken.Instance);
					break;
                case TOperator.Percent:
                            Push(TPercentToken.Instance);
					break;
                case TOperator.Power:
                            Push(TPowerToken.Instance);
					break;

                case TOperator.Mul:
                            Push(TMulToken.Instance);
					break;
                case TOperator.Div:
                            Push(TDivToken.Instance);
					break;

                case TOperator.Add:
                            Push(TAddToken.Instance);
					break;
                case TOperator.Sub:
                            Push(TSubToken.Instance);
					break;

                case TOperator.Concat:
                            Push(TConcatToken.Instance);
					break;

                case TOperator.GE:
                            Push(TGEToken.Instance);
					break;
                case TOperator.LE:
                            Push(TLEToken.Instance);
					break;
                case TOperator.NE:
                            Push(TNEToken.Instance);
					break;
                case TOperator.EQ:
                            Push(TEQToken.Instance);
					break;
                case TOperator.LT:
                            Push(TLTToken.Instance);
					break;
                case TOperator.GT:
                            Push(TGTToken.Instance);
					break;
                // Unary plus pushes nothing, so the operand's token alone stands as the result.
                case TOperator.UPlus:
                    //Do nothing;
                    break;
                // Any operator not listed goes through Error with position 2.
                default:
							Error(FlxErr.ErrFormulaInvalid, 2);
                    break;
			}
		}

		protected override void AddParsedMissingArg()
		{
			// An omitted argument still gets its own data token holding TMissingArg.Value, so the
			// function sees a placeholder at that position.
			AddParsedData(TMissingArg.Value);
		}

		protected override void AddParsedArray(object[,] ArrayData)
		{
			// The whole two-dimensional array is wrapped as a single data token rather than one
			// token per element.
			AddParsedData(ArrayData);
		}

        protected override void AddParsedFormula(TCellFunctionData Func, byte ArgCount)
        {
            // Func.Index comes from FuncNameArray. Tokens with no per-call data are shared
            // Instance singletons. Functions taking a variable number of arguments get new tokens
            // built with ArgCount. Some use a Create factory that receives the count or workbook.
            switch (Func.Index)
            {
                case 0:
                    Push(new TCountToken(ArgCount));
                    break;
                case 169:
                    Push(new TCountAToken(ArgCount));
                    break;
                case 1:
                    Push(TIFToken.Create(ArgCount));
                    break;
                case 31:
                    Push(TMidToken.Instance);
                    break;
                case 32:
                    Push(TLengthToken.Instance);
                    break;
                case 115:
                    Push(TLeftToken.Instance);
                    break;
                case 116:
                    Push(TRightToken.Instance);
                    break;
                case 112:
                    Push(TLowerToken.Instance);
                    break;
                case 113:
                    Push(TUpperToken.Instance);
                    break;
                case 118:
                    Push(TTrimToken.Instance);
                    break;
                case 111:
                    Push(TCharToken.Instance);
                    break;
                case 214:
                    Push(TAscToken.Instance);
                    break;
                case 119:
                    Push(TReplaceToken.Instance);
                    break;
                case 124:
                    Push(TFindToken.Create(ArgCount));
                    break;
                case 336:
                    Push(new TConcatenateToken(ArgCount));
                    break;
                case 117:
                    Push(TExactToken.Instance);
                    break;
                case 114:
                    Push(TProperToken.Instance);
                    break;
                case 30:
                    Push(TReptToken.Instance);
                    break;
                case 82:
                    Push(TSearchToken.Create(ArgCount));
                    break;
                case 162:
                    Push(TCleanToken.Instance);
                    break;
                case 120:
                    Push(TSubstituteToken.Create(ArgCount));
                    break;
                case 48:
                    Push(TTextToken.Instance);
                    break;
                case 33:
                    Push(TValueToken.Create(Xls));
                    break;
                case 121:
                    Push(TCodeToken.Instance);
                    break;
                case 130:
                    Push(TTToken.Instance);
                    break;
                case 131:
                    Push(TNToken.Instance);
                    break;
                case 13:
                    // Exactly one argument picks OneArg; any other count, including 0 or 3, picks
                    // TwoArgs.
                    if (ArgCount == 1) Push(TDollarToken.OneArg);
                    else Push(TDollarToken.TwoArgs);
                    break;
                case 14:
                    // Three arguments pick ThreeArgs and two pick TwoArgs. Every other count, such
                    // as 1 or 4, falls through to OneArg.
                    if (ArgCount == 3) Push(TFixedToken.ThreeArgs);
                    else if (ArgCount == 2) Push(TFixedToken.TwoArgs);
                    else Push(TFixedToken.OneArg);
                    break;
                case 34:
                    Push(TTrueToken.Instance);
                    break;
                case 35:
                    Push(TFalseToken.Instance);
                    break;
                case 36:
                    // Only a two-argument call reuses the shared Instance. For example, three
                    // arguments produce new TAndToken(3).
                    if (ArgCount == 2) Push(TAndToken.Instance);
                    else Push(new TAndToken(ArgCount));
                    break;
                case 37:
                    // The same pattern as index 36: exactly two arguments share Instance, and any
                    // other count gets its own token.
                    if (ArgCount == 2) Push(TOrToken.Instance);
                    else Push(new TOrToken(ArgCount));
                    break;
                case 38:
                    Push(TNotToken.Instance);
                    break;

                case 4:
                    Push(new TSumToken(ArgCount));
                    break;
                case 5:
                    Push(new TAverageToken(ArgCount));
                    break;
                case 6:
                    Push(new TMinToken(ArgCount));
                    break;
                case 7:
                    Push(new TMaxToken(ArgCount));
                    break;
                case 8:
                    // These factories receive the CurrentRow or CurrentCol given to the
                    // constructor, so the result depends on where the evaluator was created, not
                    // on the offsets given to Evaluate.
                    Push(TRowToken.Create(ArgCount,CurrentRow));
                    break;
                case 9:
                    Push(TColToken.Create(ArgCount,CurrentCol));
                    break;
                case 39:
                    Push(TModToken.Instance);
                    break;
                case 27:
                    Push(TRoundToken.Instance);
                    break;
                case 24:
                    Push(TAbsToken.Instance);
                    break;
                case 288:
                    Push(TCeilingToken.Instance);
                    break;
                case 212:
                    Push(TRoundUpToken.Instance);
                    break;
                case 213:
                    Push(TRoundDownToken.Instance);
                    break;
                case 279:
                    Push(TEvenToken.Instance);
                    break;
                case 298:
                    Push(TOddToken.Instance);
                    break;
                case 285:
                    Push(TFloorToken.Instance);
                    break;
                case 21:
                    Push(TExpToken.Instance);
                    break;
                case 25:
                    Push(TIntToken.Instance);
                    break;
                case 22:
                    Push(TLnToken.Instance);
                    break;
                case 109:
                    Push(new TLogToken(ArgCount));
                    break;
                case 23:
                    Push(TLog10Token.Instance);
                    break;
                case 337:
                    // Index 337 pushes the same singleton as the ^ operator in AddParsedOp, so
                    // both forms evaluate through one token.
                    Push(TPowerToken.Instance);
                    break;
                case 63:
                    Push(TRandToken.Instance);
                    break;
                case 26:
                    Push(TSignToken.Instance);
                    break;
                case 20:
                    Push(TSqrtToken.Instance);
                    break;
                case 197:
                    Push(new TTruncToken(ArgCount));
                    break;
                case 184:
                    Push(TFactToken.Instance);
                    break;
                case 276:
                    Push(TCombinToken.Instance);
                    break;
                case 299:
                    Push(TPermutToken.Instance);
                    break;

                case 344:
                    // This token and the next one are built with the workbook, and the
                    // INDIRECT-style one also gets SheetIndex, since both need access beyond their
                    // arguments.
                    Push(new TSubTotalToken(ArgCount, Xls));
                    break;
                case 148:
                    Push(new TIndirectToken(Xls, SheetIndex, ArgCount));
                    break;
                case 342:
                    Push(TRadiansToken.Instance);
                    break;
                case 343:
                    Push(TDegreesToken.Instance);
                    break;
					case 15:
                    Push(TSinToken.Instance);
                    break;
                case 16:
                    Push(TCosToken.Instance);
                    break;
                case 17:
                    Push(TTanToken.Instance);
                    break;
                case 18:
                    Push(TAtanToken.Instance);
                    break;
                case 19:
                    Push(TPiToken.Instance);
                    break;
                case 97:
                    Push(TAtan2Token.Instance);
                    break;
                case 98:
                    Push(TAsinToken.Instance);
                    break;
                case 99:
                    Push(TAcosToken.Instance);
                    break;
                case 229:
                    Push(TSinhToken.Instance);
                    break;
                case 230:
                    Push(TCoshToken.Instance);
                    break;
                case 231:
                    Push(TTanhToken.Instance);
                    break;
                case 232:
                    Push(TAsinhToken.Instance);
                    break;
                case 233:
                    Push(TAcoshToken.Instance);
                    break;
                case 234:
                    Push(TAtanhToken.Instance);
                    break;

                case 345:
                    // The workbook is passed here, but the next token is built without ArgCount,
                    // so it is created the same way whatever the argument count.
                    Push(new TSumIfToken(Xls, ArgCount));
                    break;
                case 346:
                    Push(new TCountIfToken(Xls));
                    break;
                case 65:
                    Push(TDateToken.Instance);
                    break;
                case 140:
                    Push(TDateValueToken.Instance);
                    break;
                case 67:
                    Push(TDayToken.Instance);
                    break;
                case 68:
                    Push(TMonthToken.Instance);
                    break;
                case 69:
                    Push(TYearToken.Instance);
                    break;
                case 66:
                    Push(TTimeToken.Instance);
                    break;
                case 141:
                    Push(TTimeValueToken.Instance);
                    break;
                case 71:
                    Push(THourToken.Instance);
                    break;
                case 72:
                    Push(TMinuteToken.Instance);
                    break;
                case 73:
                    Push(TSecondToken.Instance);
                    break;
                case 74:
                    Push(TNowToken.Instance);
                    break;
                case 221:
                    Push(TTodayToken.Instance);
                    break;
                case 261:
                    Push(TErrorTypeToken.Instance);
                    break;
                case 2:
                    Push(TIsNAToken.Instance);
                    break;
                case 3:
                    Push(TIsErrorToken.Instance);
                    break;
                case 126:
                    Push(TIsErrToken.Instance);
                    break;
                case 127:
                    Push(TIsTextToken.Instance);
                    break;
                case 128:
                    Push(TIsNumberToken.Instance);
                    break;
                case 129:
                    Push(TIsBlankToken.Instance);
                    break;
                case 190:
                    Push(TIsNonTextToken.Instance);
                    break;
                case 198:
                    Push(TIsLogicalToken.Instance);
                    break;
                case 105:
                    Push(TIsRefToken.Instance);
                    break;
                case 86:
                    Push(TTypeToken.Instance);
                    break;
                case 10:
                    Push(TNaToken.Instance);
                    break;
                case 219:
                    Push(new TAddressToken(ArgCount));
                    break;
                case 228:
                    Push(new TSumProductToken(ArgCount, Xls));
                    break;
                case 12 :
                    Push(new TStDevToken(ArgCount));
                    break;
				case 193 :
                    Push(new TStDevPToken(ArgCount));
					break;
                case 307:
                    Push(TCorrelToken.Instance);
                    break;
                case 308:
                    Push(TCoVarToken.Instance);
                    break;
                case 359:
                    // One argument picks OneArg; every other count picks TwoArgs.
                    if (ArgCount == 1) Push(THyperlinkToken.OneArg);
                    else Push(THyperlinkToken.TwoArgs);
                    break;
                case 78:
                    Push(new TOffsetToken(ArgCount, Xls));
                    break;
                case 100:
                    Push(new TChooseToken(ArgCount));
                    break;
                case 101:
                    Push(new THLookupToken(ArgCount, Xls));
                    break;
                case 102:
                    Push(new TVLookupToken(ArgCount, Xls));
                    break;
                case 28:
                    Push(new TLookupToken(ArgCount, Xls));
                    break;
                case 29:
                    Push(new TIndexToken(ArgCount, Xls));
                    break;
                case 64:
                    Push(new TMatchToken(ArgCount, Xls));
                    break;
                case 366:
                    Push(new TStDevAToken(ArgCount));
                    break;
                case 364:
                    Push(new TStDevPAToken(ArgCount));
                    break;
                case 125:
                    Push(new TCellToken(ArgCount, Xls));
                    break;
						
                default:
                    // For an index not handled above, an unsupported-formula record with the
                    // current cell address and function name is added when RecordCache is not
                    // null. Then Error runs with ArgCount as the position, so with null
                    // FormulaText an unsupported token is appended.
                    if (Xls.RecordCache != null)
                    {
                        Xls.RecordCache.Add(new TUnsupportedFormula(TUnsupportedFormulaErrorType.MissingFunction, Xls.UnsupportedFormulaCellAddress(), Func.Name));
                    }

                    Error(FlxErr.ErrMissingFunction, ArgCount, Func.Name, FormulaText);
                    break;
            }
        }

		protected override void AddParsedData(object Data)
		{
                // Every literal path funnels through here: numbers, strings, booleans, error
                // values, missing arguments and arrays each become one TDataToken holding the
                // value.
                Push(new TDataToken(Data));
		}
		#endregion

        #region Push
        protected virtual void Push(TBaseParsedToken obj)
		{
			// Pending white space is popped before every append, so each token added here is
			// preceded by that step.
			PopWhiteSpace();
            // FParsedData is null until Parse has run, so hooks must only be reached through Go
            // inside Parse.
            FParsedData.Add(obj);
		}
        #endregion

        #region FuncNameArray
        protected override TCellFunctionData FuncNameArray(string FuncName)
        {
            // Name lookup is delegated to TXlsFunction. The Index of the returned data is what
            // selects the case in AddParsedFormula.
            return TXlsFunction.FuncNameArray(FuncName);
        }

        #endregion

        #region Parse
        public virtual void Parse()
        {
            // A new list is created on every call, so parsing again discards the tokens from an
            // earlier Parse.
            FParsedData = new TParsedTokenList();
            FParsedData.FormulaDebug = FormulaText;
            // Go runs the base parser, which reports each element through the AddParsed overrides
            // and fills FParsedData.
            Go();
        }
        #endregion

        #region Evaluate
        public object Evaluate(int RowOfs, int ColOfs)
        {
            // Calling Evaluate before Parse raises an internal error instead of touching a null
            // list.
            if (FParsedData == null) FlxMessages.ThrowException(FlxErr.ErrInternal);
            // Reset runs before the offsets are set on each call, so repeated evaluations of one
            // parsed list each start from the list's reset state.
            FParsedData.Reset();
            // The offsets are stored on the list itself, so one parsed formula can be evaluated
            // several times with different row and column offsets without parsing again.
            FParsedData.FRowOfs = RowOfs;
            FParsedData.FColOfs = ColOfs;
            return FParsedData.Evaluate();
        }
        #endregion

    }
}
