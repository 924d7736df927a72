using System.Linq;

using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Core.Model;

using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Storage.Pdt11.InfoXmlWorker;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;

using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics;

namespace Brimeto.Solvarix.Core.Base.Storage
{
	public partial class store
	{
		/// <summary>
		/// A projection enumeration representing the results of a Modified Project Grid check.
		/// </summary>
		public enum MPGresult
		{
			/// <summary>
			/// Nothing to do. don't ask popup, don't stop wait dialogs during CS calculations, nothing.
			/// </summary>
			donothing = 0,
			/// <summary>
			/// stuff is checked 'n' modified, resulting in a modified MPG file requiring recalculations etc.
			/// - i.e. always use this returnable with popups
			/// </summary>
			modified = 1,
			/// <summary>
			/// MPG is not used - requires certain objects from the previous file to be deleted
			/// </summary>
			requiresdeletion = 2,
			/// <summary>
			/// MPG is not used and its already deleted - therefore some actions are OK and some are NOT OK
			/// </summary>
			alreadydeleted = 3,
		}
	}
}
