/*
 * Builds the GIS record a form shows and converts between its values and form elements.
 * LoadGisRecord either reuses the record held by the current escode or creates one for the
 * graphic, and when the view model names a source record it copies the source's key into the
 * matching relationship columns. GetGisElements pairs each record value with its definition
 * element by name, turns it into a form element, adds a page header the first time a page is
 * reached, then sorts the list. GetGisRecordValueModel goes the other way, from an element back to
 * a typed record value chosen by its definition. These methods share the GisRecordModel,
 * gisDefinitionModel, graphicId, gisId and gisEntryStatus fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.Application.ViewModels.GisManager;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using OBVANEXElements = Brimeto.OBVANEX.Elements;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;


namespace Brimeto.Solvarix.Application.Droid.Fragments
{
	public partial class GisDisplayFragment : SolvarixFragment
	{
		private void LoadGisRecord(string title, GisEntryStatus entryStatus)
		{
			// A null title becomes an empty string, so Title and the create call below never
			// receive null.
			if (string.IsNullOrEmpty(title))
			{
				title = string.Empty;
			}
			// Outside a plain add, the record the current escode already holds is shown; without
			// one a new record is built for the graphic.
			if (entryStatus != GisEntryStatus.AddGis && TakeCurrentEscodeRecord(title))
			{
				return;
			}
			// GisDataChanged is set to true only on this path, where a new record is built; the
			// escode path leaves it false.
			GisDataChanged = true;
			Title = title;
			// The third argument is true only for AddGisToGraphic; AddGis and the other statuses
			// pass false.
			GisRecordModel = _solvarix.GisMain.CreateGisRecordModelForGraphic(graphicId, title, entryStatus == GisEntryStatus.AddGisToGraphic, true);
			// On a null model the method stops with Title and GisDataChanged already set and gisId
			// left as it was.
			if (GisRecordModel == null)
			{
				return;
			}
			if (!string.IsNullOrEmpty(this.gisEditViewModel.SourceGisId))
			{
				ApplySourceRelations();
			}
			// gisId keeps the new record's GUID only for AddGis and is null otherwise;
			// GetGisElements reads it to decide whether there is a record to show.
			this.gisId = (entryStatus == GisEntryStatus.AddGis) ? GisRecordModel.SolvarixGuid : null;
		}

		/// <summary>
		/// Finds the source record in the store with IsSourceRecord. It then walks the definition
		/// of the new record's table, not the source's. For each relationship element whose
		/// RelationsTo contains the source's table name, the new record's value of the same name
		/// (compared ignoring case) receives the source's key.
		/// </summary>
		private void ApplySourceRelations()
		{
			GisRecordModel gisRecordModel = this._solvarix.Store.GisDataModelList.FirstOrDefault(IsSourceRecord);
			if (gisRecordModel == null)
			{
				return;
			}
			using (List<GisDefinitionElementModel>.Enumerator enumerator = this._solvarix.GisMain.GetGisDefinition(GisRecordModel.TableName).DefinitionElementModelList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GisDefinitionElementModel gmItem = enumerator.Current;
					GisDefinitionRelationshipElementModel gdRelationship = gmItem as GisDefinitionRelationshipElementModel;
					if (gdRelationship == null)
					{
						continue;
					}
					if (!gdRelationship.RelationsTo.Contains(gisRecordModel.TableName))
					{
						continue;
					}
					GisRecordValueModel gisRecordValueModel = GisRecordModel.GisRecordValueList.FirstOrDefault((GisRecordValueModel item) => string.Equals(item.Name, gdRelationship.Name, StringComparison.CurrentCultureIgnoreCase));
					if (gisRecordValueModel == null)
					{
						continue;
					}
					// With no relation index, or an index of SolvaRix_Guid, the link is the source's
					// GUID itself, so SourceGisId is written straight into a string value.
					if (string.IsNullOrEmpty(gdRelationship.RelationIndexName) || string.Equals(gdRelationship.RelationIndexName, "SolvaRix_Guid", StringComparison.CurrentCultureIgnoreCase))
					{
						(gisRecordValueModel as GisRecordValueStringModel).Value = this.gisEditViewModel.SourceGisId;
					}
					else
					{
						// Otherwise the source value named by RelationIndexName is copied, but
						// only when both values have the same runtime type. String and long values
						// are copied; any other matching type leaves the target unchanged.
						GisRecordValueModel gisRecordValueModel2 = gisRecordModel.GisRecordValueList.FirstOrDefault((GisRecordValueModel item) => string.Equals(item.Name, gdRelationship.RelationIndexName, StringComparison.CurrentCultureIgnoreCase));
						if (gisRecordValueModel2 != null && gisRecordValueModel.GetType() == gisRecordValueModel2.GetType())
						{
							GisRecordValueStringModel gisRecordValueStringModel = gisRecordValueModel2 as GisRecordValueStringModel;
							if (gisRecordValueStringModel != null)
							{
								(gisRecordValueModel as GisRecordValueStringModel).Value = gisRecordValueStringModel.Value;
							}
							else
							{
								GisRecordValueLongModel gisRecordValueLongModel = gisRecordValueModel2 as GisRecordValueLongModel;
								if (gisRecordValueLongModel != null)
								{
									(gisRecordValueModel as GisRecordValueLongModel).Value = gisRecordValueLongModel.Value;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// GisDataChanged is reset to false before the check, even when the method returns false.
		/// It returns true only when a current escode exists and holds a record.
		/// </summary>
		private bool TakeCurrentEscodeRecord(string title)
		{
			GisDataChanged = false;
			escode escode = this._solvarix.EscodeWorker.ESCODE_GetCurrentCode();
			if (escode?.GisRecordModel == null)
			{
				return false;
			}
			GisRecordModel = escode.GisRecordModel;
			Title = title;
			return true;
		}

		private List<OBVANEXElements.Element> GetGisElements()
		{
			// With no graphic index (negative graphicId), no newly created GUID and nothing edited,
			// there is no record to show, so an empty list is returned; an unfinished feature has no
			// graphic yet, its record is the escode's.
			if (this.graphicId < 0 && string.IsNullOrEmpty(this.gisId) && this.gisEntryStatus != GisEntryStatus.EditGis && this.gisEntryStatus != GisEntryStatus.AddGisToUnfinishedGraphic)
			{
				return new List<OBVANEXElements.Element>();
			}
			if (this.gisDefinitionModel == null || GisRecordModel == null)
			{
				return new List<OBVANEXElements.Element>();
			}
			List<GISpageinfo> pages = this._solvarix.GisMain.DecodePages(this.gisDefinitionModel.PageProperties);
			// A first page whose title is "Non", with spaces ignored, takes the definition's name
			// as its title.
			if (pages.Count > 0 && string.Equals(pages[0].PageTitle.Replace(" ", ""), "Non"))
			{
				pages[0].PageTitle = this.gisDefinitionModel.Name;
			}
			// Records carrying SolvaRix_Guid get an extra read-only "Information" page, numbered one
			// past the decoded pages. For example, with 3 pages it becomes page 4, and
			// GetGisElement places undefined information fields there.
			if (GisRecordModel.GisRecordValueList.Any((GisRecordValueModel item) => string.Equals(item.Name, "SolvaRix_Guid", StringComparison.CurrentCultureIgnoreCase)))
			{
				GISpageinfo item = new GISpageinfo(string.Format("PageNo = {0}^PageTitle = Information^TabText = Information^PageCol = -2894893", pages.Count + 1));
				pages.Add(item);
			}
			List<OBVANEXElements.Element> elements = new List<OBVANEXElements.Element>();
			// lastPageNumber holds the page of the last header added, and the Find below catches
			// pages seen earlier. For example, with values on pages 1, 2, 1, headers for 1 and 2
			// are added, and the third value adds none because a header for page 1 already exists.
			int lastPageNumber = -1;
			using (List<GisRecordValueModel>.Enumerator enumerator = GisRecordModel.GisRecordValueList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GisRecordValueModel zlItem = enumerator.Current;
					// pages.Count is the page given to information fields that have no definition.
					// This is the Information page when it was added, otherwise the last decoded
					// page.
					OBVANEXElements.Element element = this.GetGisElement(zlItem, pages.Count);
					// Hidden or unmappable values are skipped, so a page whose values are all
					// hidden gets no header.
					if (element == null || !element.Visible)
					{
						continue;
					}
					if (lastPageNumber != element.PageNumber && elements.Find((OBVANEXElements.Element item) => item is OBVANEXElements.PageElement && item.PageNumber == element.PageNumber) == null)
					{
						GISpageinfo pageInfo = pages.Find((GISpageinfo item) => item.Number == element.PageNumber);
						// When no page info matches the element's page, the element is still
						// added, only without a header.
						if (pageInfo != null)
						{
							lastPageNumber = pageInfo.Number;
							OBVANEXElements.Element pageElement = new OBVANEXElements.PageElement(pageInfo.TabPageText);
							pageElement.PageNumber = pageInfo.Number;
							// The header gets Rank 0, the same rank an element without a rank
							// receives in CreateYesNoElement.
							pageElement.Rank = 0;
							elements.Add(pageElement);
						}
					}
					elements.Add(element);
				}
			}
			elements.Sort(new IncreasingElementPageClass());
			// If any element is the focused column, the user must save before leaving the form.
			if (elements.Any(IsFocusedColumn1))
			{
				this.OnSaveBeforeLeaveRequired(true);
			}
			return elements;
		}

		/// <summary>
		/// The definition is matched by name, ignoring case. A value with no definition is dropped
		/// unless it is GIS information, in which case a read-only string definition is built for
		/// it on the given page.
		/// </summary>
		private OBVANEXElements.Element GetGisElement(GisRecordValueModel recordValue, int pageNumber)
		{
			if (recordValue == null)
			{
				return null;
			}
			GisDefinitionElementModel gisDefinitionElementModel = this.gisDefinitionModel.DefinitionElementModelList.FirstOrDefault((GisDefinitionElementModel item) => string.Equals(item.Name, recordValue.Name, StringComparison.CurrentCultureIgnoreCase));
			if (gisDefinitionElementModel == null)
			{
				if (!recordValue.IsGisInformation)
				{
					return null;
				}
				gisDefinitionElementModel = new GisDefinitionStringElementModel
				{
					Name = recordValue.Name,
					PageNumber = new int?(pageNumber),
					ReadOnly = true
				};
			}
			OBVANEXElements.Element result;
			// The value type and the definition type must pair up. A mismatch, including a
			// non-string information value against the built string definition, is logged as
			// critical and yields null, which GetGisElements skips.
			if (recordValue is GisRecordValueBoolModel && gisDefinitionElementModel is GisDefinitionBoolElementModel gdmValue)
			{
				result = this.CreateYesNoElement((GisRecordValueBoolModel)recordValue, gdmValue);
			}
			else if (recordValue is GisRecordValueStringModel && gisDefinitionElementModel is GisDefinitionStringElementModel gdmValue2)
			{
				result = this.CreateStringElement((GisRecordValueStringModel)recordValue, gdmValue2, this.gisDefinitionModel.Name, GisRecordModel.SolvarixGuid);
			}
			else if (recordValue is GisRecordValueDoubleModel && gisDefinitionElementModel is GisDefinitionDecimalElementModel gdmValue3)
			{
				result = this.CreateDecimalElement((GisRecordValueDoubleModel)recordValue, gdmValue3, this.gisDefinitionModel.Name);
			}
			else if (recordValue is GisRecordValueLongModel && gisDefinitionElementModel is GisDefinitionLongElementModel gdmValue4)
			{
				result = this.CreateLongElement((GisRecordValueLongModel)recordValue, gdmValue4, this.gisDefinitionModel.Name);
			}
			else
			{
				this._idiagnostics.CommonDiagnostics("GisDisplayFragment", string.Format("GetGisElement: not possible to handle {0}", recordValue), DiagnosticsLevel.Critical);
				result = null;
			}
			// Columns typed "SolvaRix Generated" are always read-only, whatever the definition says.
			if (result != null && gisDefinitionElementModel.GisType != null && string.Equals(gisDefinitionElementModel.GisType, "SolvaRix Generated", StringComparison.CurrentCultureIgnoreCase))
			{
				result.ReadOnly = true;
			}
			return result;
		}

		/// <summary>
		/// The element is matched to a definition by ColumnName, ignoring case. The converter is
		/// chosen by the definition's type alone. When no definition is found, null is returned
		/// without logging.
		/// </summary>
		private GisRecordValueModel GetGisRecordValueModel(OBVANEXElements.Element element)
		{
			if (element == null)
			{
				return null;
			}
			GisDefinitionElementModel gisDefinitionElementModel = this.gisDefinitionModel.DefinitionElementModelList.FirstOrDefault((GisDefinitionElementModel item) => string.Equals(item.Name, element.ColumnName, StringComparison.CurrentCultureIgnoreCase));
			if (gisDefinitionElementModel == null)
			{
				return null;
			}
			GisDefinitionElementModel gdmValue = gisDefinitionElementModel;
			if (gdmValue is GisDefinitionBoolElementModel)
			{
				return this.CreateBoolRecordValue(element as OBVANEXElements.YesNoElement, gdmValue as GisDefinitionBoolElementModel);
			}
			if (gdmValue is GisDefinitionStringElementModel)
			{
				return this.ToStringRecordValue(element, gdmValue as GisDefinitionStringElementModel);
			}
			if (gdmValue is GisDefinitionDecimalElementModel)
			{
				return this.CreateDecimalValue(element, gdmValue as GisDefinitionDecimalElementModel);
			}
			if (gdmValue is GisDefinitionLongElementModel)
			{
				return this.ToLongRecordValue(element, gdmValue as GisDefinitionLongElementModel);
			}
			this._idiagnostics.CommonDiagnostics("GisDisplayFragment", string.Format("GetGisRecordValueModel: not possible to handle {0}", gdmValue), DiagnosticsLevel.Critical);
			return null;
		}

		/// <summary>
		/// LabelName is used when it is set and non-empty; otherwise the column's Name is shown.
		/// </summary>
		private string GetDisplayName(GisDefinitionElementModel definition)
		{
			if (!string.IsNullOrEmpty(definition.LabelName))
			{
				return definition.LabelName;
			}
			return definition.Name;
		}

		/// <summary>
		/// DoNotDisplay forces the column to be hidden whatever Hidden says; otherwise Hidden
		/// decides.
		/// </summary>
		private bool IsHidden(GisDefinitionElementModel definition)
		{
			bool result = true;
			if (definition.DoNotDisplay)
			{
				return result;
			}
			return definition.Hidden;
		}

		/// <summary>
		/// The shown value comes first from the record, then from DefaultTo, then false. For
		/// example, with DefaultTo true and a null record value the element shows true, but a
		/// stored false shows false. A missing PageNumber becomes -1 and a missing Rank becomes 0.
		/// </summary>
		private OBVANEXElements.Element CreateYesNoElement(GisRecordValueBoolModel recordValue, GisDefinitionBoolElementModel definition)
		{
			bool value = false;
			if (definition.DefaultTo.HasValue)
			{
				value = definition.DefaultTo.Value;
			}
			if (recordValue.Value.HasValue)
			{
				value = recordValue.Value.Value;
			}
			return new OBVANEXElements.YesNoElement(this.GetDisplayName(definition))
			{
				ColumnName = definition.Name,
				Visible = !this.IsHidden(definition),
				ReadOnly = definition.ReadOnly,
				Required = definition.Compulsory,
				SourceIndex = definition.SourceIndex,
				PageNumber = ((definition.PageNumber == null) ? -1 : definition.PageNumber.Value),
				Rank = ((definition.Rank == null) ? 0 : definition.Rank.Value),
				Value = value,
				IsGisInformation = recordValue.IsGisInformation
			};
		}
	}
}
