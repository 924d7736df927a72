/*
 * Builds new GIS records from a table's definition and writes typed values into data rows.
 * CreateGisRecordModelForGraphic looks up the definition, takes the next id, and adds one value
 * per definition element, seeded from the element's default. It can also give a string value the
 * image path of the pending `_solvarix.ExternalMeasuredPoint`, which it then clears. It optionally
 * adds the record to the store and recorder, fills generated and information data, and can return
 * a clone. SetPropertyValue converts a value to a cell's runtime type, logging failures instead of
 * throwing, and GIS_GetAsGISRecord builds a record from name/value pairs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Models;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base
{
	public partial class GISmain : IGISmain
	{
		/// <summary>
		/// Returns null when the table has no definition. A graphicId below zero leaves the graphic
		/// id list empty; otherwise the list holds just that id.
		/// </summary>
		public GisRecordModel CreateGisRecordModelForGraphic(int graphicId, string tableName, bool addToDatabase, bool cloneRecord)
		{
			GisDefinitionModel gisDefinitionModel = GetGisDefinition(tableName);
			if (gisDefinitionModel == null)
			{
				return null;
			}
			int solvarixId = GIS_GetNextSolvarixID(gisDefinitionModel);
			GisRecordModel gisRecordModel = new GisRecordModel
			{
				TableName = tableName,
				SolvarixId = solvarixId,
				SolvarixGraphicIdList = new List<int>(),
				SolvarixGuid = Guid.NewGuid().ToString(),
				SolvarixDeleted = GisStatusModes.GIS_NEW,
				GisRecordValueList = new List<GisRecordValueModel>()
			};
			if (graphicId > -1)
			{
				gisRecordModel.SolvarixGraphicIdList.Add(graphicId);
			}
			// Values are added in the same order as the definition elements, one per element, each
			// named after its element.
			foreach (GisDefinitionElementModel current in gisDefinitionModel.DefinitionElementModelList)
			{
				GisRecordValueModel gisRecordValueModel = null;
				GisDefinitionBoolElementModel gisDefinitionBoolElementModel = current as GisDefinitionBoolElementModel;
				GisDefinitionLongElementModel gisDefinitionLongElementModel = current as GisDefinitionLongElementModel;
				GisDefinitionDecimalElementModel gisDefinitionDecimalElementModel = current as GisDefinitionDecimalElementModel;
				GisDefinitionStringElementModel gisDefinitionStringElementModel = current as GisDefinitionStringElementModel;
				// The string branch also receives date-time elements, because the check at the end
				// of that branch treats GisDefinitionDateTimeElementModel as a kind of string
				// element. Decimal elements are stored as double values.
				if (gisDefinitionBoolElementModel != null)
				{
					gisRecordValueModel = new GisRecordValueBoolModel
					{
						Value = (bool?)ConvertDbNullTo(tableName, gisDefinitionBoolElementModel, gisDefinitionBoolElementModel.DefaultTo)
					};
				}
				else if (gisDefinitionLongElementModel != null)
				{
					gisRecordValueModel = new GisRecordValueLongModel
					{
						Value = (long?)ConvertDbNullTo(tableName, gisDefinitionLongElementModel, gisDefinitionLongElementModel.DefaultTo)
					};
				}
				else if (gisDefinitionDecimalElementModel != null)
				{
					gisRecordValueModel = new GisRecordValueDoubleModel
					{
						Value = (double?)ConvertDbNullTo(tableName, gisDefinitionDecimalElementModel, gisDefinitionDecimalElementModel.DefaultTo)
					};
				}
				else if (gisDefinitionStringElementModel != null)
				{
					GisRecordValueStringModel gisRecordValueStringModel = new GisRecordValueStringModel();
					object o = ConvertDbNullTo(tableName, gisDefinitionStringElementModel, gisDefinitionStringElementModel.DefaultTo);
					gisRecordValueStringModel.Value = ((o == null) ? null : o.ToString());
					gisRecordValueModel = gisRecordValueStringModel;
					// A date-time element with no default gets the current UTC time as ISO 8601
					// text with milliseconds and an offset, which for UtcNow is "+00:00".
					if (string.IsNullOrEmpty(gisRecordValueStringModel.Value) && gisDefinitionStringElementModel is GisDefinitionDateTimeElementModel)
					{
						gisRecordValueStringModel.Value = DateTimeOffset.UtcNow.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffzzz");
					}
				}
				else
				{
					// An unknown element is only logged here, but its value stays null, so the
					// throw below aborts the whole call before anything is added to the store.
					_diagnostics.CommonDiagnostics("GISmain", string.Format("gisDefinitionElementModel is unknown {0}", current), DiagnosticsLevel.Brief);
				}
				if (gisRecordValueModel == null)
				{
					throw new ArgumentException("Type not supported " + current.GetType().Name);
				}
				gisRecordValueModel.Name = current.Name;
				// Must run after Name is set and before the value joins the list, so the override
				// applies to this element's value.
				UpdateRecordValueModelColor(gisDefinitionModel, current, gisRecordValueModel);
				gisRecordModel.GisRecordValueList.Add(gisRecordValueModel);
			}
			// Cleared after the loop, so a pending external point shapes only the record created
			// by this call.
			_solvarix.ExternalMeasuredPoint = null;
			if (addToDatabase)
			{
				// The stored instance is the same object that the two calls below go on to change.
				// When cloneRecord is true, the caller receives the result of CloneGisRecordModel
				// instead of that stored instance.
				_solvarix.Store.GisDataModelList.Add(gisRecordModel);
				// The recorder row is built from the record as it stands here, before
				// the generated values are filled and AddGisInformationData runs.
				_solvarix.Store.Recorder_Add(recorderitemtype.gis_add, _solvarix.Store.CreateRecorderGISrow(gisDefinitionModel, gisRecordModel, new List<int>
				{
					graphicId
				}), graphicId);
			}
			UpdateSolvarixGeneratedValues(gisRecordModel);
			AddGisInformationData(graphicId, gisRecordModel);
			if (cloneRecord)
			{
				gisRecordModel = CloneGisRecordModel(gisRecordModel);
			}
			return gisRecordModel;
		}

		/// <summary>
		/// Only string values are touched, and only while an external measured point is pending. An
		/// image point writes its ImagePath into a "photo" element of a "gnss_photo" definition. A
		/// sticky-note point writes its ImagePath into a "sketch" element of a "sticky_note"
		/// definition. All name checks ignore case using the invariant culture.
		/// </summary>
		private void UpdateRecordValueModelColor(GisDefinitionModel gisDefinitionRow, GisDefinitionElementModel gisDefinitionElementRow, GisRecordValueModel gisRecordValueModelRow)
		{
			ExternalMeasuredPoint externalMeasuredPoint = _solvarix.ExternalMeasuredPoint;
			if (externalMeasuredPoint == null)
			{
				return;
			}
			GisRecordValueStringModel gisRecordValueStringModel = gisRecordValueModelRow as GisRecordValueStringModel;
			if (gisRecordValueStringModel == null)
			{
				return;
			}
			ExternalMeasuredImagePoint externalMeasuredImagePoint = externalMeasuredPoint as ExternalMeasuredImagePoint;
			if (externalMeasuredImagePoint != null)
			{
				if (!string.Equals(gisDefinitionRow.ExtendedType, "gnss_photo", StringComparison.InvariantCultureIgnoreCase))
				{
					return;
				}
				if (!string.Equals(gisDefinitionElementRow.GisType, "photo", StringComparison.InvariantCultureIgnoreCase))
				{
					return;
				}
				gisRecordValueStringModel.Value = externalMeasuredImagePoint.ImagePath;
			}
			ExternalMeasuredStickyNotePoint externalMeasuredStickyNotePoint = externalMeasuredPoint as ExternalMeasuredStickyNotePoint;
			if (externalMeasuredStickyNotePoint == null)
			{
				return;
			}
			if (!string.Equals(gisDefinitionRow.ExtendedType, "sticky_note", StringComparison.InvariantCultureIgnoreCase))
			{
				return;
			}
			if (!string.Equals(gisDefinitionElementRow.GisType, "sketch", StringComparison.InvariantCultureIgnoreCase))
			{
				return;
			}
			gisRecordValueStringModel.Value = externalMeasuredStickyNotePoint.ImagePath;
		}

		/// <summary>
		/// The target type comes from the runtime type of the cell's current content, not from the
		/// column's declared type. A DBNull cell has no usable type, so defaultValueSet can name
		/// the type to use instead. A null value makes GetType throw; the outer catch logs this and
		/// leaves the cell unchanged.
		/// </summary>
		private void SetPropertyValue(DataRow rowToSetPropertyValue, int columnIndex, object value, string defaultValueSet = "")
		{
			string targetType = null;
			string valueType = null;
			try
			{
				bool typeFromDefault = false;
				targetType = rowToSetPropertyValue[columnIndex].GetType().FullName;
				valueType = value.GetType().FullName;
				// Without a defaultValueSet, a DBNull cell keeps the target "System.DBNull", which
				// matches no case below, so nothing is written.
				if (!string.IsNullOrEmpty(defaultValueSet) && targetType == "System.DBNull")
				{
					targetType = defaultValueSet;
					typeFromDefault = true;
				}
				// This fast path casts directly, but only when the value already has the cell's
				// exact type and that type was not borrowed from defaultValueSet.
				if (targetType == valueType && !typeFromDefault)
				{
					switch (targetType)
					{
					case "System.Byte":
						rowToSetPropertyValue[columnIndex] = (byte)value;
						break;
					case "System.Int16":
						rowToSetPropertyValue[columnIndex] = (short)value;
						break;
					case "System.Int32":
						rowToSetPropertyValue[columnIndex] = (int)value;
						break;
					case "System.Int64":
						rowToSetPropertyValue[columnIndex] = (long)value;
						break;
					case "System.Decimal":
						rowToSetPropertyValue[columnIndex] = (decimal)value;
						break;
					case "System.Double":
						rowToSetPropertyValue[columnIndex] = (double)value;
						break;
					case "System.Float":
					case "System.Single":
						rowToSetPropertyValue[columnIndex] = (float)value;
						break;
					case "System.DateTime":
						rowToSetPropertyValue[columnIndex] = (DateTime)value;
						break;
					case "System.Boolean":
						rowToSetPropertyValue[columnIndex] = (bool)value;
						break;
					case "System.String":
						rowToSetPropertyValue[columnIndex] = value.ToString();
						break;
					}
					return;
				}
				// Each numeric case starts from the cell's current value, or 0 for DBNull, then
				// replaces it with the parsed text. For an Int32 cell holding 7, the value ""
				// writes 7 back. The value "abc" logs a FormatException and also writes 7. The
				// value "12" writes 12.
				switch (targetType)
				{
				case "System.Byte":
				{
					byte b = 0;
					try
					{
						if (rowToSetPropertyValue[columnIndex] != DBNull.Value)
						{
							b = (byte)rowToSetPropertyValue[columnIndex];
						}
						// Integer cases parse with the current culture's default style, unlike the
						// decimal, double and float cases below.
						if (!string.IsNullOrEmpty(value.ToString()))
						{
							b = byte.Parse(value.ToString());
						}
					}
					catch (Exception ex)
					{
						_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Brief);
					}
					rowToSetPropertyValue[columnIndex] = b;
					break;
				}
				case "System.Int16":
				{
					short shortValue = 0;
					try
					{
						if (rowToSetPropertyValue[columnIndex] != DBNull.Value)
						{
							shortValue = (short)rowToSetPropertyValue[columnIndex];
						}
						if (!string.IsNullOrEmpty(value.ToString()))
						{
							shortValue = short.Parse(value.ToString());
						}
					}
					catch (Exception ex)
					{
						_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Brief);
					}
					rowToSetPropertyValue[columnIndex] = shortValue;
					break;
				}
				case "System.Int32":
				{
					int intValue = 0;
					try
					{
						if (rowToSetPropertyValue[columnIndex] != DBNull.Value)
						{
							intValue = (int)rowToSetPropertyValue[columnIndex];
						}
						if (!string.IsNullOrEmpty(value.ToString()))
						{
							intValue = int.Parse(value.ToString());
						}
					}
					catch (Exception ex)
					{
						_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Brief);
					}
					rowToSetPropertyValue[columnIndex] = intValue;
					break;
				}
				case "System.Int64":
				{
					long longValue = 0L;
					try
					{
						if (rowToSetPropertyValue[columnIndex] != DBNull.Value)
						{
							longValue = (long)rowToSetPropertyValue[columnIndex];
						}
						if (!string.IsNullOrEmpty(value.ToString()))
						{
							longValue = long.Parse(value.ToString());
						}
					}
					catch (Exception ex)
					{
						_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Brief);
					}
					rowToSetPropertyValue[columnIndex] = longValue;
					break;
				}
				case "System.Decimal":
				{
					decimal decimalValue = default(decimal);
					try
					{
						if (rowToSetPropertyValue[columnIndex] != DBNull.Value)
						{
							decimalValue = (decimal)rowToSetPropertyValue[columnIndex];
						}
						if (!string.IsNullOrEmpty(value.ToString()))
						{
							// NumberStyles.Any with the invariant culture accepts thousands
							// separators, currency symbols and exponents, so "1,234.5" becomes
							// 1234.5 whatever the machine's culture.
							decimalValue = decimal.Parse(value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture);
						}
					}
					catch (Exception ex)
					{
						_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Brief);
					}
					rowToSetPropertyValue[columnIndex] = decimalValue;
					break;
				}
				case "System.Double":
				{
					double doubleValue = 0.0;
					try
					{
						if (rowToSetPropertyValue[columnIndex] != DBNull.Value)
						{
							doubleValue = (double)rowToSetPropertyValue[columnIndex];
						}
						if (!string.IsNullOrEmpty(value.ToString()))
						{
							doubleValue = double.Parse(value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture);
						}
					}
					catch (Exception ex)
					{
						_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Brief);
					}
					rowToSetPropertyValue[columnIndex] = doubleValue;
					break;
				}
				case "System.Float":
				case "System.Single":
				{
					float floatValue = 0f;
					try
					{
						if (rowToSetPropertyValue[columnIndex] != DBNull.Value)
						{
							floatValue = (float)rowToSetPropertyValue[columnIndex];
						}
						if (!string.IsNullOrEmpty(value.ToString()))
						{
							floatValue = float.Parse(value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture);
						}
					}
					catch (Exception ex)
					{
						_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Brief);
					}
					rowToSetPropertyValue[columnIndex] = floatValue;
					break;
				}
				case "System.DateTime":
				{
					DateTime dateTime;
					try
					{
						// Parsing uses the current culture and ignores the cell's existing
						// content. Any failure, including empty text, stores the local
						// DateTime.Now.
						dateTime = DateTime.Parse(value.ToString());
					}
					catch (Exception ex)
					{
						_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Brief);
						dateTime = DateTime.Now;
					}
					rowToSetPropertyValue[columnIndex] = dateTime;
					break;
				}
				case "System.Boolean":
				{
					bool boolValue = false;
					try
					{
						if (rowToSetPropertyValue[columnIndex] != DBNull.Value)
						{
							boolValue = (bool)rowToSetPropertyValue[columnIndex];
						}
						// Any text containing "true" or the digit 1, in any case, counts as true.
						// So "True", "1" and "10" give true, while "", "0" and "false" give false.
						// The earlier cell value does not carry over.
						string lowerText = value.ToString().ToLower();
						bool isTrue = false;
						if (lowerText.Contains("true") || lowerText.Contains("1"))
						{
							isTrue = true;
						}
						boolValue = isTrue;
					}
					catch (Exception ex)
					{
						_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Brief);
					}
					rowToSetPropertyValue[columnIndex] = boolValue;
					break;
				}
				case "System.String":
					rowToSetPropertyValue[columnIndex] = value.ToString();
					break;
				}
			}
			catch (Exception ex)
			{
				// Covers failures outside the per-type try blocks, such as a null value or a bad
				// column index. Each is logged and the method returns normally.
				_diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Brief);
			}
		}

		/// <summary>
		/// Returns null when the table has no definition. The record is not added to the store and
		/// has no graphic id list. It is returned as object. Each id comes from
		/// GIS_GetNextSolvarixID, as in CreateGisRecordModelForGraphic.
		/// </summary>
		public object GIS_GetAsGISRecord(string tableName, List<GISstrobject> gisObjectList)
		{
			GisDefinitionModel gisDefinitionModel = GetGisDefinition(tableName);
			if (gisDefinitionModel == null)
			{
				return null;
			}
			int solvarixId = GIS_GetNextSolvarixID(gisDefinitionModel);
			GisRecordModel gisRecordModel = new GisRecordModel
			{
				TableName = tableName,
				SolvarixId = solvarixId,
				SolvarixGuid = Guid.NewGuid().ToString(),
				SolvarixDeleted = GisStatusModes.GIS_NEW,
				GisRecordValueList = new List<GisRecordValueModel>(gisDefinitionModel.DefinitionElementModelList.Count)
			};
			foreach (GISstrobject current in gisObjectList)
			{
				// A fresh matcher per entry carries that entry into the predicate that FindIndex
				// calls on each definition element.
				ElementNameMatch nameMatch = new ElementNameMatch();
				nameMatch.enteredValue = current;
				int j = gisDefinitionModel.DefinitionElementModelList.FindIndex(nameMatch.Matches);
				// FindIndex returns -1 when no element matches, so entries that name no definition
				// element are skipped. The first matching element wins.
				if (j >= 0 && j < gisDefinitionModel.DefinitionElementModelList.Count)
				{
					// Passes the element's position and GisType so UpdateGisRecordModel can place
					// and convert the entered text for that element.
					UpdateGisRecordModel(gisRecordModel, gisDefinitionModel, j, nameMatch.enteredValue.value, gisDefinitionModel.DefinitionElementModelList[j].GisType);
				}
			}
			return gisRecordModel;
		}
	}
}
