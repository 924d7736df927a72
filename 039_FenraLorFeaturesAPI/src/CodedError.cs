/*
 * Models import errors and warnings as a code, a severity, a debug text and named parameters. Zip
 * imports nest these records: a ChildFileCodedError wraps the messages of one file inside the
 * archive, and a ZippedFileImportSummaryCodedError wraps those child entries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace FenraLor.Features.API
{
  [SuppressMessage("Usage", "CA2227:Collection properties should be read only")]
	public class CodedError
	{
		public enum SeverityType
		{
			Warning = 1,
			Error = 2
		}

		/// <summary>
		/// Explicit numbers fix each code's integer value, so reordering the members leaves the
		/// existing values unchanged.
		/// </summary>
		public enum CodeType
		{
			GenericError = 0,
			UnsupportedFileType = 1,
			ImportSummary = 2,
			ZippedFileImportSummary = 3,
			ErrorStoringData = 4,
			NoFeaturesInFile = 5,
			NoGeometriesInFile = 6,
			IncompatibleDatums = 7,
			LayerDatumComponentIdNotFound = 8,
			LayerDatumParseFailure = 9,

			ShapefileFileMissing = 10,
			ShapefileFileDuplicated = 11,
			ShapefilePrjCouldNotBeRead = 12,
			ShapefileGeometryNull = 13,

			KeyholeMarkupLanguageError = 14,
			KeyholeGeometryNull = 15,
			KeyholeGeometryLinearRingInvalid = 16,
			KeyholeCoordinateOutOfRange = 17,

			FileGeodatabaseAttributeTypeNotSupported = 18,
			FileGeodatabaseAttachementTablesNotSupported = 19,
			FileGeodatabaseEditorTrackingNotSupported = 20,
			FileGeodatabaseUnsupportedGeometryType = 21,
			FileGeodatabaseErrorConvertingAttributeValue = 22,
			FileGeodatabaseGeometryNull = 23,
			FileGeodatabaseLinearRingInvalid = 24,
			FileGeodatabaseUnsupportedVersion = 25,

			ZipDeserializerSkippingZipFileWithinZipFile = 26,
			ZippedChildFileMessages = 27,

			BrimetoAccessMarkupLanguageError = 28,
			LayerContainsAllNullGeometries = 29
		}

		/// <summary>
		/// Virtual so that ChildFileCodedError can derive its value from its children; the
		/// initializer sets the backing field directly.
		/// </summary>
		public virtual SeverityType Severity { get; set; } = SeverityType.Error;
		public CodeType Code { get; set; }
		public string DebugMessageText { get; set; }
		public IDictionary Parameters { get; set; } = new ListDictionary();
	}

	public class ChildFileCodedError : CodedError
	{
		public List<CodedError> Messages { get; } = new List<CodedError>();

		/// <summary>
		/// Severity assigned here goes to the base field, which the overridden getter never reads;
		/// Parameters is set to null.
		/// </summary>
		public ChildFileCodedError(string childFilename, List<CodedError> childFileMessages)
		{
			Filename = childFilename;
			Code = CodeType.ZippedChildFileMessages;
			Severity = SeverityType.Warning;
			Messages = childFileMessages;
			Parameters = null;
		}

		public string Filename { get; }
		public override SeverityType Severity
		{
			// Error when any child message is an Error, otherwise Warning, including when Messages
			// is empty.
			get => this.Messages.Any(m => m.Severity == SeverityType.Error) ? SeverityType.Error : SeverityType.Warning;
			set => base.Severity = value;
		}
	}

	public class ZippedFileImportSummaryCodedError : CodedError
	{
		public List<ChildFileCodedError> Messages { get; } = new List<ChildFileCodedError>();

		/// <summary>
		/// Severity keeps the base default of Error.
		/// </summary>
		public ZippedFileImportSummaryCodedError(List<ChildFileCodedError> childFileMessages)
		{
			Code = CodeType.ZippedFileImportSummary;
			Messages = childFileMessages;
		}
	}
}
