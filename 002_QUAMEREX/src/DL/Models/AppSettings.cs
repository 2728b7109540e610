/*
 * User settings model read and written with Newtonsoft.Json. Each property's default comes from
 * its initializer and applies whenever a constructed object or a deserialized setting lacks a
 * value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QUAMEREX.Utils;
namespace QUAMEREX.DL.Models;
public class AppSettings
{
	public bool IsShowId { get; set; }
	public bool IsShowItemCategoryName { get; set; }
	public bool IsOnSelectShowOrSelectElements { get; set; } = true;
	public double BrowserFontSize { get; set; } = 12.0;
	public string CatalogsRootPath { get; set; } = string.Empty;
	public bool IsRTL { get; set; }
	public bool IsCalcViewRTL { get; set; }
	/// <summary>
	/// Writes the enum as its name rather than its number.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public GetRvtElementsRule SelectionType { get; set; } = GetRvtElementsRule.visible_elements;
	public ActiveCatalog ActiveCatalog { get; set; } = new ActiveCatalog();
	/// <summary>
	/// Returns a new instance carrying only initializer defaults; the instance it is called on is
	/// left unchanged.
	/// </summary>
	public AppSettings CreateDefault()
	{
		AppSettings appSettings = new AppSettings();
		return appSettings;
	}
}
