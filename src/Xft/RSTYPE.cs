/*
 * Lists three Xft RSTYPE modes, NONE, SIMPLE and CURVE, valued 0 to 2.
 */
namespace Xft
{
	public enum RSTYPE
	{
		NONE=0,
		SIMPLE =1,
		CURVE =2
	}
}
