/*
 * Holds a document's full path and a view name, and derives the file name with or without
 * extension from the path. Two instances compare equal by path alone.
 */
using System.IO;
namespace QUAMEREX.DL.Models;
public class ActiveViewDocument
{
	public string CurDocPathName { get; set; }
	public string CurViewName { get; set; }
	public ActiveViewDocument(string curDocPathName, string curViewName)
	{
		CurDocPathName = curDocPathName;
		CurViewName = curViewName;
	}
	/// <summary>
	/// For a path such as C:\p\a.rvt this returns "a.rvt", and the next method returns "a".
	/// </summary>
	public string GetDocName()
	{
		return Path.GetFileName(CurDocPathName);
	}
	public string GetDocNameWithoutExtension()
	{
		return Path.GetFileNameWithoutExtension(CurDocPathName);
	}
	public bool IsEqual(ActiveViewDocument activeView)
	{
		if (activeView == null)
		{
			return false;
		}
		// Ordinal, case-sensitive comparison; CurViewName is ignored, so two views of one document
		// match.
		if (!CurDocPathName.Equals(activeView.CurDocPathName))
		{
			return false;
		}
		return true;
	}
}
