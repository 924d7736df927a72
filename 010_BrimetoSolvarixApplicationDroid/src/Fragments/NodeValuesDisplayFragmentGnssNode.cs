/*
 * Builds the editable fields shown for one GNSS node, which the store looks up by node index:
 * point number, code, antenna height, easting, northing, elevation, description and creation time.
 * OnCreate reads each value from the store, formats it and places it in _elements before the base
 * OnCreate runs. Antenna height comes from extra node data only for GNSS and VerifyGPS point types
 * and is zero otherwise. Any exception is passed to diagnostics, and base.OnCreate still runs.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.Core.Content;

using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Interfaces;
using Brimeto.OBVANEX.Elements;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    public class NodeValuesDisplayFragmentGnssNode : NodeValuesDisplayFragment
    {
        /// <param name="index"></param>
        public NodeValuesDisplayFragmentGnssNode( int index ) => _nodeIdx = index;

        /// <param name="bundle"></param>
        public override void OnCreate( Bundle bundle )
        {
            try
            {
                // The loop acts as a guarded block and runs at most once because of the break
                // below. If the index is invalid, _elements is left as it was.
                while ( _store.IsValidNodeIndex( _nodeIdx ) )
                {
                    // The boolean chooses what the call returns: true fills pnr here, and false
                    // below fills code.
                    pnr = _store.GetPointDataFromNodeIndexOrResectionFixed( _nodeIdx, true );

                    code = _store.GetPointDataFromNodeIndexOrResectionFixed( _nodeIdx, false );

                    var gudnode = _store.coordAtIndex( _nodeIdx );

                    // The coordinates are converted to the coordinate system's horizontal and
                    // vertical units with 3 decimals and written back through the ref arguments.
                    Tools.SolvarixString.DisplayCoordinates( gudnode, _coordinateSystemManager.crsHorizontalUnit, _coordinateSystemManager.crsVerticallUnit, 3, ref easting, ref northing, ref alt );

                    type = Tools.SolvarixString.getnodename( gudnode.type );

                    freeNode = _store.GetAnyFreenode( _nodeIdx );
                    PointType = (Storage.Core.Types.PointType) freeNode.mytype;

                    dateTime = freeNode.datetime();

                    // This reset makes other point types, and nodes with no extra data, show a
                    // height of zero.
                    antht = 0d;
                    var ptype = PointType;
                    if ( ptype == Storage.Core.Types.PointType.GNSS )
                    {
                        // If no extra data is found, the height stays 0.
                        var freenode = ( gpsnode ) _store.MoreDataAtPointNumberOK( freeNode );
                        if ( freenode != null )
                            antht = freenode.grec.antht;
                    }
                    else if ( ptype == Storage.Core.Types.PointType.VerifyGPS )
                    {
                        var freenode = ( verifygpsnode ) _store.MoreDataAtPointNumberOK( freeNode );
                        if ( freenode != null )
                            antht = freenode.grec.antht;
                    }

                    // The height is formatted in the user's distance unit, not in the coordinate
                    // system's units used for the coordinates.
                    var ah = Tools.SolvarixString.DisplayDistance( antht, Model.Instance.UnitManager.distanceunit );

                    // The list is assigned only after every value is ready, so a failure earlier
                    // leaves _elements unchanged.
                    _elements = new Element[]
                    {
                        new EntryElement( "NodeRecord", Resources.GetString( Resource.String.PointIDKey ),  pnr )                       { MaxLength = 255, Tag = InputFieldTypes.Pointnumber  },
                        new EntryElement( "NodeRecord", Resources.GetString( Resource.String.Code),         code )                      { MaxLength = 255, Tag = InputFieldTypes.Code, ColumnName = "NodeCode"  },
                        new EntryElement( "NodeRecord", Resources.GetString( Resource.String.AntennaHeight), ah )                          { EntryType = EntryElement.Type.numeric1, Tag = InputFieldTypes.AntennaHeight, ColumnName= "NodeAntHeight" },
                        new EntryElement( "NodeRecord", Resources.GetString( Resource.String.Easting),      easting )                   { EntryType = EntryElement.Type.numeric1, Tag = InputFieldTypes.Easting    },
                        new EntryElement( "NodeRecord", Resources.GetString( Resource.String.Northing),     northing )                  { EntryType = EntryElement.Type.numeric1, Tag = InputFieldTypes.Northing   },
                        new EntryElement( "NodeRecord", Resources.GetString( Resource.String.Elevation),    alt )                       { EntryType = EntryElement.Type.numeric1, Tag = InputFieldTypes.Altitude  },
                        new EntryElement( "NodeRecord", Resources.GetString( Resource.String.Description ), type )                        { MaxLength = 255, Tag = InputFieldTypes.Type  },
                        new DateTimeElement( Resources.GetString( Resource.String.PointCreatedAt ), dateTime, "", null, null, false )      { Tag = InputFieldTypes.DateTime   }
                    }.ToList();

                    break;
                }
            }
            catch ( Exception ex )
            {
                _diagnostics.CommonDiagnostics( ex );
            }

            base.OnCreate( bundle );
        }
    }
}
