/*
 * Builds the display rows for the GIS record attached to one graphic. It finds the first
 * definition whose table has a record listing the graphic id, refreshes that graphic's generated
 * values, and emits five system rows followed by rows for the definition's elements. Page header
 * rows are inserted where the element page changes. Each row carries a running sortKey, the list
 * is sorted, and a page header found right after the system rows is moved to the front. Helpers
 * such as PageLayoutText, DecodePages, RecordValueAt and the Element* methods supply page layout,
 * stored values and per-element attributes, while errors raised while building rows go to the
 * diagnostics object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model.Gis;

namespace Brimeto.Solvarix.Core.Base
{
	public partial class GISmain : Brimeto.Solvarix.Core.Model.Interfaces.IGISmain
	{
		/// <summary>
		/// Returns an empty list and an empty tableName when either store list is null or no record
		/// of any definition's table lists graphicId. Definitions are tried in store order, so if
		/// records of several tables list the same graphic, the first definition's table wins.
		/// Within that table the first matching record is used.
		/// </summary>
		public List<Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo> GIS_GISforGraphicfromGisRecord(int graphicId, out string tableName)
		{
			List<Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo> result = new List<Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo>();
			List<GisDefinitionModel> definitions = this._solvarix.Store.GisDefinitionModelList;
			List<GisRecordModel> records = this._solvarix.Store.GisDataModelList;
			// Assigned before any branch so the out parameter has a value on every return path,
			// including the empty result at the end.
			tableName = "";
			if (definitions != null && records != null)
			{
				foreach (GisDefinitionModel gisDefinition in definitions)
				{
					if (gisDefinition != null)
					{
						// The records of this definition's table (TableName = Name) that list
						// graphicId; the method returns inside the first match.
						List<GisRecordModel> tableRecords = records.FindAll((GisRecordModel gr1) => gr1 != null && gr1.TableName == gisDefinition.Name && gr1.SolvarixGraphicIdList != null && gr1.SolvarixGraphicIdList.Contains(graphicId));
						if (tableRecords != null && tableRecords.Count != 0)
						{
							foreach (GisRecordModel item in tableRecords)
							{
								if (item == null || item.SolvarixGraphicIdList == null || item.SolvarixGraphicIdList.Count == 0)
								{
									continue;
								}
								// The ids are walked by hand so each id is tested inside its own
								// try. The finally disposes the enumerator on every exit,
								// including the return from inside the loop.
								IEnumerator<int> enumerator2 = item.SolvarixGraphicIdList.GetEnumerator();
								try
								{
									while (enumerator2.MoveNext())
									{
										int current = enumerator2.Current;
										// An exception while building rows is passed to
										// CommonDiagnostics, and the walk moves on to the next id.
										// Rows already added to result are not removed.
										try
										{
											if (current == graphicId)
											{
												// By the FindAll filter this equals
												// gisDefinition.Name.
												tableName = item.TableName;
												string definition = PageLayoutText(gisDefinition);
												// Without page layout text, pages is empty and no
												// page header rows are added.
												List<GISpageinfo> pages = (definition == null) ? new List<GISpageinfo>() : DecodePages(definition);
												// highestPage starts at -1, the same value given to
												// an element with no PageNumber. Such elements
												// therefore trigger no header lookup until a higher
												// page has been seen.
												int highestPage = -1;
												// Every row added takes the current sortKey. The
												// five system rows take 0 to 4, so the first
												// non-null element gets 5.
												int sortKey = 0;
												// This runs before item's Solvarix values are read
												// below, so the rows show whatever values it has
												// just updated.
												UpdateSolvarixGeneratedValues(new List<int>
												{
													graphicId
												});
												result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(true, true, true, false, "SolvaRix_Id", string.Empty, typeof(int).FullName, string.Empty, string.Empty, "1", item.SolvarixId, sortKey));
												sortKey++;
												// The graphic id list is shown as one comma-joined
												// string; for example, ids 3 and 7 give "3,7".
												result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(true, true, true, false, "SolvaRix_Graphics_Id", string.Empty, typeof(string).FullName, string.Empty, string.Empty, string.Empty, string.Join(",", item.SolvarixGraphicIdList.ToArray()), sortKey));
												sortKey++;
												result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(true, true, true, false, "SolvaRix_Guid", string.Empty, typeof(string).FullName, string.Empty, string.Empty, string.Empty, item.SolvarixGuid, sortKey));
												sortKey++;
												result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(true, true, true, false, "SolvaRix_ETag", string.Empty, typeof(string).FullName, string.Empty, string.Empty, string.Empty, item.SolvarixETag, sortKey));
												sortKey++;
												result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(true, true, true, false, "SolvaRix_Deleted", string.Empty, typeof(string).FullName, string.Empty, string.Empty, string.Empty, item.SolvarixDeleted, sortKey));
												sortKey++;
												// elementIndex is the position passed to
												// ElementDefaultText and RecordValueAt, while
												// sortKey skips null entries. Example: elements [A,
												// null, B] give A key 5 at index 0 and B key 6 at
												// index 2.
												int elementIndex = 0;
												while (elementIndex < gisDefinition.DefinitionElementModelList.Count)
												{
													GisDefinitionElementModel gisDefinitionElementModel = gisDefinition.DefinitionElementModelList[elementIndex];
													if (gisDefinitionElementModel != null)
													{
														// A missing page number becomes -1.
														int pageNumber = gisDefinitionElementModel.PageNumber ?? (-1);
														// Example: elements on pages 0, 0, 1 get a header
														// before the first page 0 element and before the
														// page 1 element. A later element on page 0 differs
														// from highestPage 1, so it gets a second page 0
														// header.
														if (pageNumber != highestPage)
														{
															bool pageFound = false;
															// Only the first page whose Number matches adds a
															// header. The header takes the current sortKey, the
															// same key as the element row added right after it.
															foreach (GISpageinfo pageInfo in pages)
															{
																if (!pageFound && pageNumber == pageInfo.Number)
																{
																	pageFound = true;
																	result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(pageInfo.Number, pageInfo.TabPageText, sortKey));
																}
															}
														}
														// Within each family the type tests split list
														// subclasses off from their base type through the
														// negated patterns. An element of a kind not matched
														// by any branch adds no row, but it still advances
														// sortKey and highestPage.
														if (gisDefinitionElementModel is GisDefinitionBoolElementModel gisDefinitionBoolElementModel)
														{
															// Bool rows take the type name from
															// SystemType.ToString(), while the other kinds use
															// SystemType.FullName.
															result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(false, IsElementHidden(gisDefinitionBoolElementModel), gisDefinitionBoolElementModel.ReadOnly, gisDefinitionBoolElementModel.Compulsory, gisDefinitionBoolElementModel.Name, gisDefinitionBoolElementModel.LabelName, gisDefinitionBoolElementModel.SystemType.ToString(), gisDefinitionBoolElementModel.ExtendedType, ElementDisplayFormat(gisDefinitionBoolElementModel), ElementRank(gisDefinitionBoolElementModel), pageNumber, ElementDefaultText(gisDefinition, gisDefinitionBoolElementModel, elementIndex), RecordValueAt(item, elementIndex), sortKey));
														}
														else if (gisDefinitionElementModel is GisDefinitionLongElementModel gisDefinitionLongElementModel)
														{
															// A list element whose Selection is null adds no
															// row, but sortKey still advances, so it leaves a gap
															// in the keys.
															if (!(gisDefinitionLongElementModel is GisDefinitionLongListElementModel gisDefinitionLongListElementModel))
															{
																result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(false, IsElementHidden(gisDefinitionLongElementModel), gisDefinitionLongElementModel.ReadOnly, gisDefinitionLongElementModel.Compulsory, gisDefinitionLongElementModel.Name, gisDefinitionLongElementModel.LabelName, gisDefinitionLongElementModel.SystemType.FullName, gisDefinitionLongElementModel.ExtendedType, ElementDisplayFormat(gisDefinitionLongElementModel), ElementRank(gisDefinitionLongElementModel), pageNumber, ElementDefaultText(gisDefinition, gisDefinitionLongElementModel, elementIndex), RecordValueAt(item, elementIndex), sortKey));
															}
															else if (gisDefinitionLongListElementModel.Selection != null)
															{
																// List rows also carry the element's choices from
																// SelectionList, passed as the extra argument before
																// sortKey.
																result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(false, IsElementHidden(gisDefinitionLongListElementModel), gisDefinitionLongListElementModel.ReadOnly, gisDefinitionLongListElementModel.Compulsory, gisDefinitionLongListElementModel.Name, gisDefinitionLongListElementModel.LabelName, gisDefinitionLongListElementModel.SystemType.FullName, gisDefinitionLongListElementModel.ExtendedType, ElementDisplayFormat(gisDefinitionLongListElementModel), ElementRank(gisDefinitionLongListElementModel), pageNumber, ElementDefaultText(gisDefinition, gisDefinitionLongListElementModel, elementIndex), RecordValueAt(item, elementIndex), SelectionList(gisDefinitionLongListElementModel), sortKey));
															}
														}
														else if (gisDefinitionElementModel is GisDefinitionDecimalElementModel gisDefinitionDecimalElementModel)
														{
															if (!(gisDefinitionDecimalElementModel is GisDefinitionDecimalListElementModel gisDefinitionDecimalListElementModel))
															{
																result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(false, IsElementHidden(gisDefinitionDecimalElementModel), gisDefinitionDecimalElementModel.ReadOnly, gisDefinitionDecimalElementModel.Compulsory, gisDefinitionDecimalElementModel.Name, gisDefinitionDecimalElementModel.LabelName, gisDefinitionDecimalElementModel.SystemType.FullName, gisDefinitionDecimalElementModel.ExtendedType, ElementDisplayFormat(gisDefinitionDecimalElementModel), ElementRank(gisDefinitionDecimalElementModel), pageNumber, ElementDefaultText(gisDefinition, gisDefinitionDecimalElementModel, elementIndex), RecordValueAt(item, elementIndex), sortKey));
															}
															else if (gisDefinitionDecimalListElementModel.Selection != null)
															{
																result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(false, IsElementHidden(gisDefinitionDecimalListElementModel), gisDefinitionDecimalListElementModel.ReadOnly, gisDefinitionDecimalListElementModel.Compulsory, gisDefinitionDecimalListElementModel.Name, gisDefinitionDecimalListElementModel.LabelName, gisDefinitionDecimalListElementModel.SystemType.FullName, gisDefinitionDecimalListElementModel.ExtendedType, ElementDisplayFormat(gisDefinitionDecimalListElementModel), ElementRank(gisDefinitionDecimalListElementModel), pageNumber, ElementDefaultText(gisDefinition, gisDefinitionDecimalListElementModel, elementIndex), RecordValueAt(item, elementIndex), SelectionList(gisDefinitionDecimalListElementModel), sortKey));
															}
														}
														else if (gisDefinitionElementModel is GisDefinitionDateTimeElementModel gisDefinitionDateTimeElementModel)
														{
															// The date/time row replaces ExtendedType with a
															// format word. It is "timedate" when
															// ShowsDateAndTime holds, else "time" when ShowsTime
															// holds, else "date". When both checks are true,
															// ShowsDateAndTime wins.
															bool showsTime = ShowsTime(gisDefinitionDateTimeElementModel);
															bool showsDateAndTime = ShowsDateAndTime(gisDefinitionDateTimeElementModel);
															string dateFormat = "date";
															if (showsDateAndTime)
															{
																dateFormat = "timedate";
															}
															else if (showsTime)
															{
																dateFormat = "time";
															}
															result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(false, IsElementHidden(gisDefinitionDateTimeElementModel), gisDefinitionDateTimeElementModel.ReadOnly, gisDefinitionDateTimeElementModel.Compulsory, gisDefinitionDateTimeElementModel.Name, gisDefinitionDateTimeElementModel.LabelName, gisDefinitionDateTimeElementModel.SystemType.FullName, dateFormat, ElementDisplayFormat(gisDefinitionDateTimeElementModel), ElementRank(gisDefinitionDateTimeElementModel), pageNumber, ElementDefaultText(gisDefinition, gisDefinitionDateTimeElementModel, elementIndex), RecordValueAt(item, elementIndex), sortKey));
														}
														else if (gisDefinitionElementModel is GisDefinitionStringElementModel gisDefinitionStringElementModel)
														{
															// GisDefinitionStringListElementModel is tested
															// before GisDefinitionStringExtListElementModel. A
															// string element of neither type gets the plain
															// string row without a selection list.
															if (!(gisDefinitionStringElementModel is GisDefinitionStringListElementModel gisDefinitionStringListElementModel))
															{
																if (!(gisDefinitionStringElementModel is GisDefinitionStringExtListElementModel gisDefinitionStringExtListElementModel))
																{
																	result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(false, IsElementHidden(gisDefinitionStringElementModel), gisDefinitionStringElementModel.ReadOnly, gisDefinitionStringElementModel.Compulsory, gisDefinitionStringElementModel.Name, gisDefinitionStringElementModel.LabelName, gisDefinitionStringElementModel.SystemType.FullName, gisDefinitionStringElementModel.ExtendedType, ElementDisplayFormat(gisDefinitionStringElementModel), ElementRank(gisDefinitionStringElementModel), pageNumber, ElementDefaultText(gisDefinition, gisDefinitionStringElementModel, elementIndex), RecordValueAt(item, elementIndex), sortKey));
																}
																else if (gisDefinitionStringExtListElementModel.Selection != null)
																{
																	result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(false, IsElementHidden(gisDefinitionStringExtListElementModel), gisDefinitionStringExtListElementModel.ReadOnly, gisDefinitionStringExtListElementModel.Compulsory, gisDefinitionStringExtListElementModel.Name, gisDefinitionStringExtListElementModel.LabelName, gisDefinitionStringExtListElementModel.SystemType.FullName, gisDefinitionStringExtListElementModel.ExtendedType, ElementDisplayFormat(gisDefinitionStringExtListElementModel), ElementRank(gisDefinitionStringExtListElementModel), pageNumber, ElementDefaultText(gisDefinition, gisDefinitionStringExtListElementModel, elementIndex), RecordValueAt(item, elementIndex), SelectionList(gisDefinitionStringExtListElementModel), sortKey));
																}
															}
															else if (gisDefinitionStringListElementModel.Selection != null)
															{
																result.Add(new Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo(false, IsElementHidden(gisDefinitionStringListElementModel), gisDefinitionStringListElementModel.ReadOnly, gisDefinitionStringListElementModel.Compulsory, gisDefinitionStringListElementModel.Name, gisDefinitionStringListElementModel.LabelName, gisDefinitionStringListElementModel.SystemType.FullName, gisDefinitionStringListElementModel.ExtendedType, ElementDisplayFormat(gisDefinitionStringListElementModel), ElementRank(gisDefinitionStringListElementModel), pageNumber, ElementDefaultText(gisDefinition, gisDefinitionStringListElementModel, elementIndex), RecordValueAt(item, elementIndex), SelectionList(gisDefinitionStringListElementModel), sortKey));
															}
														}
														// highestPage only moves upward. An element on a lower page
														// than one already seen is still compared against
														// the higher number.
														if (pageNumber > highestPage)
														{
															highestPage = pageNumber;
														}
														// The key advances once for every non-null element,
														// whether or not a row was added. RecordValueAt(item, elementIndex) is
														// still given the element's own index, which counts
														// null entries.
														sortKey++;
													}
													elementIndex++;
												}
												// Sort uses GISdatainfo's default comparer. The
												// sortKey given to each row is the only ordering
												// value this method supplies.
												result.Sort();
												// After sorting, index 5 is the first row after the
												// five system rows. If it is a page header, it is
												// moved to the front so the list opens with the
												// first page's header rather than with SolvaRix_Id.
												if (result.Count > 5 && result[5].ispageheader)
												{
													Brimeto.Solvarix.Core.Model.TypesAndEnums.GISdatainfo pageHeader = result[5];
													result.RemoveAt(5);
													result.Insert(0, pageHeader);
												}
												// Returning here means only the first matching
												// record of the first matching definition is ever
												// turned into rows.
												return result;
											}
										}
										catch (Exception ex)
										{
											this._diagnostics.CommonDiagnostics(ex);
										}
									}
								}
								finally
								{
									enumerator2.Dispose();
								}
							}
						}
					}
				}
			}
			// Reached when a store list was null, no record matched, or every build attempt threw.
			// In the last case result keeps whatever rows were added before the exceptions.
			return result;
		}
	}
}
