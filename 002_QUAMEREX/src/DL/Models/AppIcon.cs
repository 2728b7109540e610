/*
 * Describes an icon by name, source type and brush colour, and gives it value equality so icons
 * can be compared or used as keys in hashed collections.
 */
using System;
using System.Windows.Media;
using QUAMEREX.Utils;
namespace QUAMEREX.DL.Models;
public class AppIcon : IEquatable<AppIcon>
{
	public string Name { get; set; }
	public IconSourceType IconType { get; set; }
	public SolidColorBrush Color { get; set; }
	public ImageSource ImgSrc { get; set; }
	/// <summary>
	/// The colour text defaults to "Black" and is turned into a brush once, here.
	/// </summary>
	public AppIcon(IconSourceType iconType, string name, string colorValue = "Black")
	{
		IconType = iconType;
		Name = name;
		Color = BitmapHelper.GetBrushFromColor(colorValue);
	}
	public bool Equals(AppIcon other)
	{
		if (other == null)
		{
			return false;
		}
		// Brushes are compared through their string form, so two separate brush objects with the
		// same colour still match. ImgSrc takes no part.
		return (other.Name, other.IconType, other.Color.ToString()).Equals((Name, IconType, Color.ToString()));
	}
	public override int GetHashCode()
	{
		// Hashes the same three parts that Equals compares, so equal icons always hash alike.
		return (Name, IconType.ToString(), Color.ToString()).GetHashCode();
	}
	public override bool Equals(object other)
	{
		AppIcon inicon;
		// A null or non-AppIcon argument yields false.
		if ((inicon = other as AppIcon) != null)
		{
			return Equals(inicon);
		}
		return false;
	}
}
