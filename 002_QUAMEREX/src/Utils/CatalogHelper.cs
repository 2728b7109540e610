using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using QUAMEREX.DL;
using QUAMEREX.DL.Models;
using QUAMEREX.DL.Models.CalcSettings;
using QUAMEREX.PL.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Parameter = Autodesk.Revit.DB.Parameter;

namespace QUAMEREX.Utils
{
	public static class CatalogHelper
	{
		#region AssemblyDirectory
		public static string AssemblyDirectory
		{
			get
			{
				// The UriBuilder round trip escapes characters such as spaces as %20;
				// UnescapeDataString turns them back so the directory matches the file system.
				string codeBase = Assembly.GetExecutingAssembly().Location;
				UriBuilder uri = new UriBuilder(codeBase);
				string path = Uri.UnescapeDataString(uri.Path);
				return Path.GetDirectoryName(path);
			}
		}
		#endregion AssemblyDirectory

		#region GetPossibleParams 
		/// <summary>
		/// Метод составляет список параметров из 2х элементов доступных для создания правила.
		/// При этом параметры проходят проверку на необходимый StorageType а так же параметр должен содержать тег <UNIT_TYPE>
		/// </summary>
		/// <param name="calculationUnitMs">список еденича измерений доступный для данной версии АТ</param>
		/// <param name="elementType">Тип выбранного элемента</param>
		/// <param name="elementInst">Экземпляр выбранного элемента</param>
		/// <returns></returns>
		public static List<Parameter> GetPossibleParams(List<CalculationUnitM> calculationUnitMs, Element elementType, Element elementInst)
		{
			List<Parameter> possibleParams = new List<Parameter>();
			try
			{
				// Instance parameters come before type parameters, and duplicates are not removed.
				// Any exception ends the scan, and the parameters gathered so far are returned.
				foreach (Parameter prm in elementInst.Parameters)
				{
					if (prm.StorageType == StorageType.Double && RvtVersionHelper.IsUnit(prm))
					{
						string rvtUnitType = RvtVersionHelper.GetTypeCatalogStringForUnit(prm);
						if (IsContainRvtUnitType(calculationUnitMs, rvtUnitType))
						{
							possibleParams.Add(prm);
						}
					}
				}
				foreach (Parameter prm in elementType.Parameters)
				{
					if (prm.StorageType == StorageType.Double && RvtVersionHelper.IsUnit(prm))
					{
						string rvtUnitType = RvtVersionHelper.GetTypeCatalogStringForUnit(prm);
						if (IsContainRvtUnitType(calculationUnitMs, rvtUnitType))
						{
							possibleParams.Add(prm);
						}
					}
				}
			}
			catch { }
			return possibleParams;
		}

		/// <summary>
		/// Возвращает все доступные пользователю еденицы измерения. Используется при сработке фильтра для подбора формулы
		/// </summary>
		/// <param name="elementType"></param>
		/// <param name="elementInst"></param>
		/// <returns></returns>
		public static List<Parameter> GetPossibleParams(Element elementType, Element elementInst)
		{
			// Same scan, but without checking the unit against a catalog list.
			List<Parameter> possibleParams = new List<Parameter>();
			try
			{
				foreach (Parameter prm in elementInst.Parameters)
				{
					if (prm.StorageType == StorageType.Double && RvtVersionHelper.IsUnit(prm))
					{
						string rvtUnitType = RvtVersionHelper.GetTypeCatalogStringForUnit(prm);
						possibleParams.Add(prm);
					}
				}
				foreach (Parameter prm in elementType.Parameters)
				{
					if (prm.StorageType == StorageType.Double && RvtVersionHelper.IsUnit(prm))
					{
						string rvtUnitType = RvtVersionHelper.GetTypeCatalogStringForUnit(prm);
						possibleParams.Add(prm);
					}
				}
			}
			catch (Exception) { }
			return possibleParams;
		}
		/// <summary>
		/// Проверка, доступна ли пользователю еденица измерения
		/// </summary>
		/// <param name="calculationUnitMs"></param>
		/// <returns>true - если доступна, false - не доступна</returns>
		private static bool IsContainRvtUnitType(List<CalculationUnitM> calculationUnitMs, string rvtUnitType)
		{
			// Exact, case-sensitive match on the per-version mapping string.
			CalculationUnitM? finding = calculationUnitMs.Find(x => x.Rvt_mapping_per_version.Equals(rvtUnitType));
			if (finding != null)
			{
				return true;
			}
			return false;
		}

		#endregion GetPossibleParams

		#region GetCalculateRvtUnitM


		/// <summary>
		/// Built on the first request, and the same collection is returned every time, so a change
		/// made by one caller is seen by all later ones. The third value is its own index, not the
		/// CalcType number; Weight appears twice, with 2 and 3.
		/// </summary>
		private static ObservableCollection<CalculateRvtUnitM> _calculateRvtUnitMs;
		private static void BuildCalculateRvtUnitM()
		{
			_calculateRvtUnitMs = new ObservableCollection<CalculateRvtUnitM>();
			_calculateRvtUnitMs.Add(new CalculateRvtUnitM(CalcType.Empty, RateCalculateLoc.EmptyForCalculationValuesSwitcher, -1));
			_calculateRvtUnitMs.Add(new CalculateRvtUnitM(CalcType.Area, RateCalculateLoc.Area, 1));
			_calculateRvtUnitMs.Add(new CalculateRvtUnitM(CalcType.Weight, RateCalculateLoc.WightAp, 2));
			_calculateRvtUnitMs.Add(new CalculateRvtUnitM(CalcType.Weight, RateCalculateLoc.WightBt, 3));
			_calculateRvtUnitMs.Add(new CalculateRvtUnitM(CalcType.Length, RateCalculateLoc.Length, 4));
		}

		/// <summary>
		/// Метод возвращает финтэр для калькуляции
		/// </summary>
		/// <returns></returns>
		public static ObservableCollection<CalculateRvtUnitM> GetCalculateRvtUnitM()
		{
			if (_calculateRvtUnitMs == null)
			{
				BuildCalculateRvtUnitM();
			}
			return _calculateRvtUnitMs;
		}
		#endregion GetCalculateRvtUnitM

		#region FindElementInstIdByTypeId
		/// <summary>
		/// Elements are read dynamically and must expose Symbol and Asset. The match is on the
		/// type's UniqueId first, then on category, family and type names, all case-insensitive.
		/// The first hit wins, and an empty string means none was found.
		/// </summary>
		public static string FindElementInstIdByTypeId(List<object> allRvtElmnts, string typeUid, string categoryName, string familyName, string typeName)
		{
			List<dynamic> dynamicList = new List<dynamic>(allRvtElmnts);
			dynamic dynamic = dynamicList.Find((x) => ((string)x.Symbol.UniqueId).ToLower().Equals(typeUid.ToLower()));
			if (dynamic == null)
			{
				dynamic = dynamicList.Find((x) => ((string)x.Symbol.Category.Name).ToLower().Equals(categoryName.ToLower()) && ((string)x.Symbol.FamilyName).ToLower().Equals(familyName.ToLower()) && ((string)x.Symbol.Name).ToLower().Equals(typeName.ToLower()));
			}
			if (dynamic == null) return "";
			return ((string)dynamic.Asset.UniqueId);
		}
		#endregion FindElementInstIdByTypeId

		#region Clone

		public static List<CatalogUnitDefinition> Clone(this List<CatalogUnitDefinition> inData)
		{
			List<CatalogUnitDefinition> outData = new List<CatalogUnitDefinition>();
			foreach (CatalogUnitDefinition item in inData)
			{
				outData.Add((CatalogUnitDefinition)item.Clone());
			}
			return outData;
		}
		#endregion Clone

		#region BuildRuleElementWithOneParam
		public static RuleElement BuildRuleElementWithOneParam(Element e, ElementType eType, Parameter parameter, string catalogUid, string catElementId)
		{
			RuleElement rm = new RuleElement();
			rm.CategoryName = e.Category.Name;
			rm.FamilyName = eType.FamilyName;
			rm.TypeName = eType.Name;

			CatalogElement cm = new CatalogElement();
			cm.CatalogUid = catalogUid;
			cm.CatalogElementId = catElementId;

			DL.Models.CalcSettings.Parameter prm = new DL.Models.CalcSettings.Parameter();
			if (RvtVersionHelper.IsBuildInParameter(parameter))
			{
				// Built-in parameters are stored by their BuiltInParameter name, taken from the
				// id's numeric value. User parameters are stored by their definition name. Either
				// way the formula is the name in square brackets, the form SplitFormulaToActions
				// reads back.
				cm.CalculationElementValue = $"[{Enum.GetName(typeof(BuiltInParameter), parameter.Id.Value)}]";
				prm.IsBuiltInParameter = true;
				prm.ParameterName = Enum.GetName(typeof(BuiltInParameter), parameter.Id.Value);
			}
			else
			{
				cm.CalculationElementValue = $"[{parameter.Definition.Name}]";
				prm.IsBuiltInParameter = false;
				prm.ParameterName = parameter.Definition.Name;
			}
			prm.UsingCondition = "Элемент";
			cm.Parameters.Add(prm);
			rm.CatalogElements.Add(cm);
			return rm;
		}
		#endregion BuildRuleElementWithOneParam

		#region SplitAtPositions

		/// <summary>
		/// Метод возвращает список позиций начал и концов операндов 
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		private static List<int> GetOperandsPositions(string input)
		{
			List<int> outList = new List<int>();
			int curlyBraceLevel = 0, squareBracketLevel = 0;

			for (int i = 0; i < input.Length; i++)
			{
				switch (input[i])
				{
					case '{': curlyBraceLevel++; break;
					case '}': curlyBraceLevel--; break;
					case '[': squareBracketLevel++; break;
					case ']': squareBracketLevel--; break;
					default:
						// Spaces inside [] or {} belong to a name and do not split. For "[Net
						// Area] * 2" the positions are 10 and 12.
						if (curlyBraceLevel == 0 && squareBracketLevel == 0 && input[i] == ' ')
						{
							outList.Add(i);
						}
						break;
				}
			}
			return outList;
		}

		/// <summary>
		/// Получить список доступных операндов
		/// </summary>
		/// <returns></returns>
		public static List<string> GetAvailableOperators()
		{
			return _operatorsList;
		}

		/// <summary>
		/// Проверка является ли операцией символ
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public static bool IsElementContainAvailableOperator(this string element)
		{
			foreach (string operatorFromList in _operatorsList)
			{
				if (element.ToUpper().Contains(operatorFromList.ToUpper()))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Метод возвращает тэкст первой операции из строки
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public static string GetFirstAvailableOperatorFromElement(this string element)
		{
			foreach (string operatorFromList in _operatorsList)
			{
				if (element.ToUpper().Contains(operatorFromList.ToUpper()))
				{
					return operatorFromList;
				}
			}
			return string.Empty;
		}
		/// <summary>
		/// Проверка является ли элемент операцией
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public static bool IsElementEqualsToAvailableOperator(this string element)
		{
			foreach (string operatorFromList in _operatorsList)
			{
				if (element.Equals(operatorFromList, System.StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsStringContainFistLastChar(this string value, char chFirst, char chLast)
		{
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}
			if (value.First() == chFirst && value.Last() == chLast)
			{
				return true;
			}
			return false;
		}

		public static string[] SplitAtPositions(this string strFormula)
		{
			List<string> outList = new List<string>();
			List<int> positions = GetOperandsPositions(strFormula);
			// Only top-level spaces split a formula, so one without them, like "[Area]*2", is a
			// single token.

			for (int i = 0; i < positions.Count; i++)
			{
				// Each token runs from just after the previous split position up to the next one,
				// so two adjacent spaces give an empty token.
				int start = (i == 0) ? 0 : positions[i - 1] + 1;
				int length = positions[i] - start;

				string smpl = strFormula.Substring(start, length);
				outList.Add(smpl);
			}

			// Добавляем последний элемент
			string last = strFormula.Substring(positions.Count == 0 ? 0 : positions.Last() + 1);
			outList.Add(last);




			List<string> tempList = new List<string>();


			foreach (var item in outList.ToArray())
			{
				// An operator and one bracketed name (its only "[" opens it) are whole tokens.
				if (IsElementEqualsToAvailableOperator(item) || (item.IsStringContainFistLastChar('[', ']') && item.LastIndexOf('[') == 0))
				{
					tempList.Add(item);
				}
				else if (IsElementContainAvailableOperator(item))
				{
					string temp = item;
					bool cnd = true;
					// A token glued without spaces, such as "2*3", is cut here into "2", "*" and
					// "3". Cutting repeats until the rest is an operator, a number, a bracketed
					// name, empty or free of operators.
					do
					{
						// The operator taken is the first one in _operatorsList order that occurs
						// anywhere in the rest, not the leftmost one in the text.
						string firstOpr = temp.GetFirstAvailableOperatorFromElement();
						// Found regardless of case, as GetFirstAvailableOperatorFromElement finds it.
						int pos = temp.IndexOf(firstOpr, StringComparison.OrdinalIgnoreCase);
						if (pos == 0)
						{
							tempList.Add(temp.Substring(0, firstOpr.Length));
							temp = temp.Substring(firstOpr.Length);
						}
						else
						{
							tempList.Add(temp.Substring(0, pos));
							tempList.Add(temp.Substring(pos, firstOpr.Length));
							temp = temp.Substring(pos + firstOpr.Length);
						}
						if ((IsElementEqualsToAvailableOperator(temp) || double.TryParse(temp, out double res) || temp.IsStringContainFistLastChar('[', ']')) || temp == "" || !temp.IsElementContainAvailableOperator())
						{
							tempList.Add(temp);
							cnd = false;
						}

					} while (cnd);
				}
				else
				{
					tempList.Add(item);
				}
			}
			return tempList.ToArray();
		}
		/// <summary>
		/// Метод разбивает на составляющие формулу при вычислениях калькуляции
		/// </summary>
		/// <param name="visualFormula"></param>
		/// <param name="paramColl"></param>
		/// <returns></returns>
		public static List<string[]> SplitFormulaToActions(string visualFormula, ObservableCollection<ParameterM> paramColl)
		{
			List<string[]> res = new List<string[]>();
			if (visualFormula.Length == 0)
			{
				return res;
			}
			string[] arr = SplitAtPositions(visualFormula);


			// Each kept token becomes a pair of kind and value: "A" with a built-in name,
			// "Operand" for "=", "Operator" or "Number". Empty tokens and tokens that match none of
			// the checks are left out.
			foreach (var item in arr)
			{
				if (item.Length == 0)
				{
					continue;
				}
				// The text between the brackets is matched case-insensitively against paramColl
				// names.
				if (item.StartsWith("[") && item.EndsWith("]"))
				{
					string[] tmp = new string[]
					{
						"A",
						paramColl.ToList().Find(prm => prm.ParameterName.Equals(item.Substring(1, item.Length - 2), System.StringComparison.OrdinalIgnoreCase)).GetBuiltInParameterName()
					};
					res.Add(tmp);
				}

				else if (item.Equals("="))
				{
					string[] tmp = new string[]
					{
						"Operand",
						item
					};
					res.Add(tmp);
				}
				else if (decimal.TryParse(item, out decimal num) == false && item.IsElementEqualsToAvailableOperator())
				{
					string[] tmp = new string[]
					{
						"Operator",
						item
					};
					res.Add(tmp);
				}
				else if (decimal.TryParse(item, out decimal num2) && !item.IsElementContainAvailableOperator())
				{
					string[] tmp = new string[]
					{
						"Number",
						item
					};
					res.Add(tmp);
				}
			}
			return res;
		}
		#endregion SplitAtPositions


		#region CalcElementKinds
		/// <summary>
		/// The kind of a formula token, under the names that Mapper.MapToRuleCalcItems reads.
		/// </summary>
		public class CalcElementKind
		{
			public string CashName { get; }

			public CalcElementKind(string cashName)
			{
				CashName = cashName;
			}
		}

		public static readonly CalcElementKind Parameter = new CalcElementKind("Parameter");
		public static readonly CalcElementKind Operator = new CalcElementKind("Action");
		public static readonly CalcElementKind Value = new CalcElementKind("Scalar");
		#endregion CalcElementKinds

		#region Operators
		/// <summary>
		/// List order decides which operator is cut first from a glued token, so two-character
		/// forms like "&lt;=" and "&gt;=" must stay ahead of "=", "&lt;" and "&gt;". Otherwise
		/// "a&lt;=b" would split at "=" into "a&lt;", "=", "b".
		/// </summary>
		static List<string> _operatorsList = new List<string>() { "^", "}{", "||", "*", "/", "%", "+", "-", "<>", ">=", "<=", "=", ">", "<", "MOD", "NOT", "AND", "OR", "XOR" };
		#endregion Operators



		#region TryGetRoomByBoundingBox
		/// <summary>
		/// Looks for the room in this order: the family instance's own Room, then the room at the
		/// bounding box centre. Next it tries the centre's X and Y on the element's level, the
		/// host's level or the nearest level, and finally at Z of 0. Returns null when there is no
		/// bounding box or no room is found.
		/// </summary>
		public static Room TryGetRoomByBoundingBox(this UIDocument uidoc, Element e)
		{
			Room roomFound = null;
			Document doc = uidoc.Document;
			if (e is FamilyInstance)
			{
				var fi = e as FamilyInstance;

				if (fi.Room != null)
				{
					return fi.Room;
				}
			}
			View v = default(View);
			// With a null view the model bounding box is taken.
			BoundingBoxXYZ boundingBoxElement = e.get_BoundingBox(v);
			if (boundingBoxElement != null)
			{
				XYZ center = GetCenter(boundingBoxElement);
				roomFound = doc.GetRoomAtPoint(center);
				if (roomFound == null)
				{
					Level elementLevel = doc.GetElement(e.LevelId) as Level;
					if (elementLevel == null)
					{
						if (e is FamilyInstance fi)
						{
							Element host = fi.Host;
							if (host != null)
							{
								elementLevel = doc.GetElement(host.LevelId) as Level;
							}
							else
							{
								// Получаем все уровни в документе и сортируем их по Elevation
								var sortedLevels = doc.FindAndSortLevels();
								// An instance placed by a curve, such as a beam, has no point: the
								// bounding box centre's height is taken instead.
								LocationPoint loc = fi.Location as LocationPoint;
								double locationZ = loc != null ? loc.Point.Z : center.Z;
								Level hostLevel = sortedLevels.FindHostLevel(locationZ);
								if (hostLevel == null)
								{
									XYZ pntLow = new XYZ(center.X, center.Y, 0);
									roomFound = doc.GetRoomAtPoint(pntLow);
								}
								elementLevel = hostLevel;
							}
						}
					}
					if (elementLevel != null)
					{
						XYZ pnt = new XYZ(center.X, center.Y, elementLevel.Elevation);
						roomFound = doc.GetRoomAtPoint(pnt);
					}
					else
					{
						XYZ pntLow = new XYZ(center.X, center.Y, 0);
						roomFound = doc.GetRoomAtPoint(pntLow);
					}
				}
			}
			return roomFound;
		}
		#endregion TryGetRoomByBoundingBox

		#region SaveToBackup
		/// <summary>
		/// Перемещаем текущую БД в папку с повторением имени
		/// </summary>
		/// <param name="catalogFullPath"></param>
		public static void SaveToBackup(string catalogFullPath, int maxFiles = 3)
		{
			if (string.IsNullOrEmpty(catalogFullPath)) return;

			// Формируем целевой путь в подпапке с именем БД
			var destinationPath = BuildBackupPath(catalogFullPath);
			var parentDir = Path.GetDirectoryName(destinationPath);
			if (!Directory.Exists(parentDir)) Directory.CreateDirectory(parentDir);
			File.Move(catalogFullPath, destinationPath);
			RemovePreviousFiles(parentDir, maxFiles);
		}
		private static string BuildBackupPath(string catalogFullPath)
		{
			var folder = Path.GetDirectoryName(catalogFullPath);
			var nameNoExt = Path.GetFileNameWithoutExtension(catalogFullPath);
			var stamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
			// The backup goes to a subfolder named after the catalog: for Main.json it is
			// Main\Main followed by a yyyyMMdd_HHmmss stamp and .db.json.
			var backupName = $"{nameNoExt}{stamp}{".db.json"}";
			return Path.Combine(folder, nameNoExt, backupName);
		}
		/// <summary>
		/// Every .json file in the folder counts. After sorting, the first maxFiles are kept and
		/// the rest deleted, so with the default of 3 the fourth file onward is removed.
		/// </summary>
		private static void RemovePreviousFiles(string dirToProcess, int maxFiles)
		{
			// Берём все файлы копий и оставляем не больше maxFiles самых свежих.
			var files = Directory.GetFiles(dirToProcess, "*" + ".json").ToList();
			// Сортируем по времени в имени
			List<string> orderedByName = files
				.OrderByDescending(DateTimeFromBackupName)
				.ToList();
			int index = 0;
			foreach (var file in orderedByName)
			{
				index++;
				if (maxFiles < index)
				{
					File.Delete(file);
				}
			}
		}

		/// <summary>
		/// Names whose tail does not parse give default(DateTime), which sorts last and so is
		/// deleted first.
		/// </summary>
		static DateTime DateTimeFromBackupName(string x)
		{
			DateTime def = default(DateTime);
			// Backups end in ".db.json", so both extensions go before the stamp is taken.
			string fileName = Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(x));
			if (fileName.Length < 15) return def;
			var tail = fileName.Substring(fileName.Length - 15);
			if (DateTime.TryParseExact(tail, "yyyyMMdd_HHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var dt))
				return dt;
			return def;// fallback
		}
		#endregion SaveToBackup

		#region FindHostLevel
		/// <summary>
		/// Picks the level whose elevation is nearest to locationZ, above or below. Because of
		/// &lt;= a tie goes to the later, higher level: levels at 0 and 6 with Z of 3 give the
		/// level at 6. An empty sequence gives null.
		/// </summary>
		public static Level FindHostLevel(this IOrderedEnumerable<Level> levels, double locationZ)
		{
			Level? pickedLevel = levels.FirstOrDefault();
			double nowRange = Double.MaxValue;
			foreach (Level item in levels)
			{
				double difference = item.Elevation - locationZ;
				if (difference < 0)
				{
					if (Math.Abs(difference) <= Math.Abs(nowRange))
					{
						nowRange = difference;
						pickedLevel = item;
					}
				}
				else
				{
					if (Math.Abs(difference) <= Math.Abs(nowRange))
					{
						nowRange = difference;
						pickedLevel = item;
					}
				}
			}
			return pickedLevel;
		}

		/// <summary>
		/// Levels come in ascending elevation; the query is deferred and runs when enumerated.
		/// </summary>
		public static IOrderedEnumerable<Level> FindAndSortLevels(this Document doc)
		{
			return new FilteredElementCollector(doc)
				.WherePasses(new ElementClassFilter(typeof(Level), false))
				.Cast<Level>().OrderBy(l => l.Elevation);
		}
		#endregion FindHostLevel

		#region GetCenter
		/// <summary>
		/// Midpoint of Min and Max in model units: Min (0,0,0) and Max (4,2,3) give (2,1,1.5).
		/// </summary>
		public static XYZ GetCenter(this BoundingBoxXYZ boundingBox)
		{
			XYZ center = null;
			XYZ max = boundingBox.Max;
			XYZ min = boundingBox.Min;
			double CoordinateX = ValueAVG(max.X, min.X);
			double CoordinateY = ValueAVG(max.Y, min.Y);
			double CoordinateZ = ValueAVG(max.Z, min.Z);
			center = new XYZ(CoordinateX, CoordinateY, CoordinateZ);
			return center;
		}
		static double ValueAVG(double maxValue, double minValue)
		{
			double value = 0;
			value = (maxValue + minValue) / 2;
			return value;
		}
		#endregion GetCenter
		/// <summary>
		/// Rows whose category equals categoryName exactly; if no row has it, First throws.
		/// </summary>
		public static List<CommonCalcReportM> GetCategoryNameGroupColl(List<CommonCalcReportM> model, string categoryName)
		{
			var queryByCategoryName =
				from x in model
				group x by x.ItemCategoryName
				into grp
				where grp.Key.Equals(categoryName)
				select grp.ToList();
			return queryByCategoryName.First();
		}
		public static bool IsContainOutOfRoom(List<CommonCalcReportM> model)
		{
			foreach (var item in model)
			{
				if (string.IsNullOrEmpty(item.Room_name))
				{
					return true;
				}
			}
			return false;
		}

		public static List<string> GetRooms(List<CommonCalcReportM> model)
		{
			List<string> rooms = new List<string>();
			// Rooms come in order of first appearance. Rows with a null or empty room name are
			// left out; IsContainOutOfRoom reports them.
			var resultRooms = model.GroupBy(x => x.Room_name).ToList();
			foreach (var key in resultRooms)
			{
				if (!string.IsNullOrEmpty(key.Key))
				{
					rooms.Add(key.Key);
				}
			}
			return rooms;
		}
		public static List<string> GetCategoryNameColl(List<CommonCalcReportM> model)
		{
			List<string> rooms = new List<string>();
			// Every key is kept here, null or empty included.
			var resultRooms = model.GroupBy(x => x.ItemCategoryName).ToList();
			foreach (var key in resultRooms)
			{
				rooms.Add(key.Key);
			}
			return rooms;
		}

		#region CalcType
		public enum CalcType : int
		{
			Note = -2,
			Empty = -1,
			[Description("SQUARE_METERS")]
			Area = 0,
			Weight = 1,
			Quantity = 2,
			None = 3,
			Length = 4,
			Width = 5,
			Volume = 6,
		}
		#endregion CalcType
	}
}
