/*
 * Builds the on-screen form elements for a GIS record's fields and converts a yes/no element back
 * into a record value. CreateStringElement reads a field's stored text and falls back to a default
 * when it is empty. It then picks an element kind from the definition's GisType, or from the
 * definition's concrete class when no type case matches, and copies shared settings such as
 * column, visibility, required flag, page and rank onto the element. Relationship elements get
 * GetGisRelationText and GetLinkedGisTextAsDictionary attached to their events, and both handlers
 * query related GIS records through _solvarix.GisMain.
 */
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.StringExtension;
using Brimeto.OBVANEX.Elements;
using Element = Brimeto.OBVANEX.Elements.Element;
using GisEntryStatus = Brimeto.Solvarix.Core.Model.TypesAndEnums.GisEntryStatus;
using RelationshipElement = Brimeto.OBVANEX.Elements.RelationshipElement;
using DictionaryElement = Brimeto.OBVANEX.Elements.DictionaryElement;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
	public partial class GisDisplayFragment : SolvarixFragment
	{
		private GisRecordValueBoolModel CreateBoolRecordValue(YesNoElement yesNoElement, GisDefinitionBoolElementModel definition)
		{
			// The element's own value wins, and the definition's DefaultTo is used only when the
			// element holds none. An empty element with DefaultTo true yields true, and if both
			// are null the value stays null.
			bool? defaultTo = definition.DefaultTo;
			if(yesNoElement.BooleanValue.HasValue)
				defaultTo = yesNoElement.BooleanValue;
			return new GisRecordValueBoolModel
			{
				Name = yesNoElement.ColumnName,
				Value = defaultTo
			};
		}

		private Element CreateStringElement(GisRecordValueStringModel recordValue, GisDefinitionStringElementModel definition, string tableName, string recordGuid)
		{
			bool hasDate, hasTime;
			DateTime? rangeFrom;
			DateTime? rangeTo;
			Element element = null;
			string caption = GetDisplayName(definition);
			string value = recordValue.Value;
			// A null or empty stored value is replaced by the default computed from the definition
			// and its DefaultTo, so every branch below works on that default.
			if(string.IsNullOrEmpty(value))
				value = _solvarix.GisMain.GetStringDefaultValue(GisRecordModel.TableName, definition, definition.DefaultTo);
			// GisType is compared in lower case, so "Radio Button" and "radio button" hit the same
			// case. A null GisType falls through to the default branch.
			switch(definition.GisType?.ToLower())
			{
				case "notes":
					element = new EntryElement(tableName, caption, value);
					break;
				case "tree":
				{
					var treeList = definition as GisDefinitionStringListElementModel;
					// A tree definition that is not a string list model, or that has no selection,
					// gets an empty option list.
					var selection = treeList?.Selection ?? new List<string>();
					element = new ListElement(caption, value, selection);
					break;
				}
				case "radio button":
				{
					var radioList = definition as GisDefinitionStringListElementModel;
					string radioButtons = radioList?.RadioButtonList ?? string.Empty;
					// Radio options are stored as one '^'-separated string, so "Yes^No" gives two
					// buttons. An empty string still yields one empty option, because splitting an
					// empty string returns a single empty item.
					List<string> buttons = radioButtons.Split('^').ToList();
					element = new ListElement(caption, value, buttons);
					break;
				}
				case "photo":
				{
					var images = new List<ImageElementItem>();
					bool allowMultipleImages;
					if(definition.AllowMultipleImages != null)
					{
						allowMultipleImages = definition.AllowMultipleImages.Value;
					}
					else
						allowMultipleImages = false;
					// When multiple images are allowed, the value "a.jpg|b.jpg" becomes two items.
					// Otherwise the whole value, pipes included, is one item. A null
					// AllowMultipleImages counts as false.
					if(!string.IsNullOrEmpty(value))
					{
						if(allowMultipleImages)
							images.AddRange(from x in value.Split(new char[1]
							{
								'|'
							})
							select new ImageElementItem(x));
						else
							images.Add(new ImageElementItem(value));
					}
					element = new ImageElement(caption, images, allowMultipleImages);
					break;
				}
				case "barcode":
				{
					var elist = new List<string>();
					if(!string.IsNullOrEmpty(value))
						elist.Add(value);
					// The barcode element starts with at most one entry, the stored string.
					element = new BarcodeElement(caption, elist, false);
					break;
				}
				case "sketch":
					element = new SketchElement(caption, string.IsNullOrEmpty(value) ? null : new ImageElementItem(value));
					break;
				case "signature":
					element = new SignatureElement(caption, string.IsNullOrEmpty(value) ? null : new ImageElementItem(value));
					break;
				// An xfile field produces no element, so the method returns null for it.
				case "xfile":
					break;
				case "relationship":
				{
					// A relationship type whose definition is not a relationship model also leaves
					// element null, and the method returns null.
					if(!(definition is GisDefinitionRelationshipElementModel gisDefinitionRelationshipElementModel))
						break;
					List<string> relationsTo = gisDefinitionRelationshipElementModel.RelationsTo ?? new List<string>();
					RelationshipType relationType = gisDefinitionRelationshipElementModel.RelationType;
					// Related records are matched on SolvaRix_Guid unless the definition names
					// another index column.
					string indexColumn = gisDefinitionRelationshipElementModel.RelationIndexName ?? "SolvaRix_Guid";
					List<string> displayColumns = gisDefinitionRelationshipElementModel.RelationDisplayColumns ?? new List<string>();
					bool isQuery = gisDefinitionRelationshipElementModel.IsQuery;
					// Only the first entry of RelationsTo is checked. linkExist is true when a
					// definition with that name has GeometryType "Point" in any letter case, and
					// the element receives the negation as its last argument.
					bool linkExist = (from x in _solvarix.Store.GisDefinitionModelList
					where x.Name == relationsTo.FirstOrDefault()
					select x).ToList().Any((GisDefinitionModel x) => string.Equals(x.GeometryType, "Point", StringComparison.InvariantCultureIgnoreCase));
					element = new RelationshipElement(caption, value, relationsTo, relationType, indexColumn, displayColumns, isQuery, tableName, recordGuid, !linkExist);
					(element as RelationshipElement).OnQueryRelations += GetGisRelationText;
					(element as RelationshipElement).OnDisplayTextChanged += GetLinkedGisTextAsDictionary;
					break;
				}
				default:
				{
					// The order of checks here is as follows. A string list with a non-empty
					// Selection skips this block and is handled after it as a sorted ListElement.
					// Otherwise an extended list with a non-empty Selection becomes a
					// DictionaryElement, then a date-time definition becomes a date or time
					// element, and anything else becomes a plain EntryElement.
					if(!(definition is GisDefinitionStringListElementModel gisDefinitionStringListElementModel) || gisDefinitionStringListElementModel.Selection == null || !gisDefinitionStringListElementModel.Selection.Any())
					{
						if(definition is GisDefinitionStringExtListElementModel gisDefinitionStringExtListElementModel && gisDefinitionStringExtListElementModel.Selection != null && gisDefinitionStringExtListElementModel.Selection.Any())
						{
							// A null AllowMultiSelect means single selection, and a null MaxLength
							// is passed on as 0.
							bool allowMultiSelect = gisDefinitionStringExtListElementModel.AllowMultiSelect != null && gisDefinitionStringExtListElementModel.AllowMultiSelect.Value;
							int selectionMaxLength;
							if(gisDefinitionStringExtListElementModel.MaxLength != null)
							{
								selectionMaxLength = gisDefinitionStringExtListElementModel.MaxLength.Value;
							}
							else
								selectionMaxLength = 0;
							element = new DictionaryElement(caption, value, gisDefinitionStringExtListElementModel.Selection, gisDefinitionStringExtListElementModel.LimitToList, gisDefinitionStringExtListElementModel.Sort, allowMultiSelect, selectionMaxLength, gisDefinitionStringExtListElementModel.ShowValueAndDescription);
							break;
						}
						if(definition is GisDefinitionDateTimeElementModel gisDefinitionDateTimeElementModel)
						{
							DateTime? dateValue = null;
							if(!string.IsNullOrEmpty(value))
							{
								try
								{
									// Text that cannot be parsed falls back to the current time
									// and is logged at Info level, so the form still opens.
									DateTime dateTime = Convert.ToDateTime(value);
									dateValue = dateTime.ToLocalTime();
								}
								catch(Exception innerException)
								{
									dateValue = DateTime.Now;
									_idiagnostics.CommonDiagnostics(innerException, "Reading GIS: AddGisString:DateTime", DiagnosticsLevel.Info);
								}
							}
							// Date and time fields can be edited only when gisEntryStatus is not
							// GisEntryStatus.NotDefined.
							bool mayEditDate = gisEntryStatus != GisEntryStatus.NotDefined;
							hasTime = false;
							hasDate = false;
							rangeFrom = gisDefinitionDateTimeElementModel.RangeFrom;
							rangeTo = gisDefinitionDateTimeElementModel.RangeTo;
							if(!string.IsNullOrEmpty(gisDefinitionDateTimeElementModel.DateTimeFormat))
							{
								// The element kind comes from case-insensitive substrings of the
								// format. "dd/MM/yyyy HH:mm" contains both and gives a
								// DateTimeElement, while "HH:mm" gives a TimeElement. A null or
								// empty format, or one with neither substring, gives a
								// DateElement.
								hasTime = gisDefinitionDateTimeElementModel.DateTimeFormat.Contains("hh", StringComparison.OrdinalIgnoreCase);
								hasDate = gisDefinitionDateTimeElementModel.DateTimeFormat.Contains("dd", StringComparison.OrdinalIgnoreCase);
							}
							if(hasTime && hasDate)
								element = new DateTimeElement(caption, dateValue, gisDefinitionDateTimeElementModel.DateTimeFormat, rangeFrom, rangeTo, mayEditDate);
							else if(hasTime)
								element = new TimeElement(caption, dateValue, gisDefinitionDateTimeElementModel.DateTimeFormat, rangeFrom, rangeTo, mayEditDate);
							else
								element = new DateElement(caption, dateValue, gisDefinitionDateTimeElementModel.DateTimeFormat, rangeFrom, rangeTo, mayEditDate);
						}
						else
							element = new EntryElement(tableName, caption, value);
						break;
					}
					// The options are ordered by SortSelection according to SortList before the
					// list is shown.
					List<string> sortedSelection = SortSelection(gisDefinitionStringListElementModel.Selection, gisDefinitionStringListElementModel.SortList);
					element = new ListElement(caption, value, sortedSelection);
					break;
				}
			}
			if(element == null)
				return null;
			element.ColumnName = definition.Name;
			element.ReadOnly = definition.ReadOnly;
			element.SourceIndex = definition.SourceIndex;
			element.Visible = !IsHidden(definition);
			element.Required = definition.Compulsory;
			// A missing PageNumber becomes -1 and a missing Rank becomes 0.
			element.PageNumber = definition.PageNumber ?? (-1);
			element.Rank = definition.Rank ?? 0;
			element.IsGisInformation = recordValue.IsGisInformation;
			// Only entry and barcode elements get a length limit, and a null MaxLength becomes 0.
			if(element is EntryElement || element is BarcodeElement)
			{
				int maxLength;
				if(definition.MaxLength != null)
				{
					maxLength = definition.MaxLength.Value;
				}
				else
					maxLength = 0;
				int tolCount = maxLength;
				var entryElement = element as EntryElement;
				if(entryElement != null)
					entryElement.MaxLength = tolCount;
				if(element is BarcodeElement barcodeElement)
					barcodeElement.MaxLength = tolCount;
			}
			return element;
		}

		private string GetGisRelationText(string value, string relatedTableName, List<string> relationColumns, object relationType)
		{
			// Fetches the records in relatedTableName whose relation columns match value and drops
			// any null entries. It then joins their SolvarixGuid values with '|', so two matches
			// give "guidA|guidB" and no match gives an empty string.
			List<GisRecordModel> relatedGisRecordList = _solvarix.GisMain.GetRelatedGisRecordList(relatedTableName, relationColumns, value);
			IEnumerable<GisRecordModel> source = from x in relatedGisRecordList
			where x != null
			select x;
			List<string> guids = (from x in source
			select x.SolvarixGuid).ToList();
			return string.Join('|', guids);
		}

		private Dictionary<string, string> GetLinkedGisTextAsDictionary(List<string> relationsTo, string value, string indexName, List<string> displayColumns)
		{
			// Forwards to GisMain, which takes the index name before the value, and returns its
			// dictionary unchanged.
			return _solvarix.GisMain.GetLinkedGisTextAsDictionary(relationsTo, indexName, value, displayColumns);
		}
	}
}
