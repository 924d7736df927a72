using System;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// Arguments for the creation a new graphical object
    /// </summary>
    public class SolvarixRenderIDEventArgs : EventArgs
    {
        #region Properties

        #region public properties  

        /// <summary>
        /// contains the MapView which generated the event
        /// </summary>
        public IMapView SolvarixMap;

        /// <summary>
        /// True if the element is a node (NodeIDEventArgs)
        /// </summary>
        public bool IsNodeElement;

        /// <summary>
        /// True if the Element is a Construction-Element
        /// </summary>
        public bool IsConstructionElement;

        /// <summary>
        /// True if the Element is a temporary Element
        /// </summary>
        public bool IsTemporayElement;

        /// <summary>
        /// True if the element is highlighted (because its Node is highlighted)
        /// </summary>
        public bool IsElemHighlighted;

        /// <summary>
        /// The Id of the Element
        /// </summary>
        public int Id;

        /// <summary>
        /// True, if the elements with index are drawn in white
        /// </summary>
        public bool WhiteGFX;
        #endregion public properties
        #endregion Properties

        #region Contructor
        /// <summary>
        /// Constructor of SolvarixRenderIDEventArgs, needed for StartRendering Events
        /// </summary>
        /// <param name="mapView">The MapView which triggered the event</param> 
        /// <param name="identifier">the id of the element to render</param> 
        /// <param name="isNode">true, if the element to render is a node</param> 
        /// <param name="isConstruction">true, if the element to renderr is construction</param> 
        /// <param name="isTemporayElement">true, if the asigned element is temporay</param>        
        public SolvarixRenderIDEventArgs(IMapView mapView, int identifier, bool isNode, bool isConstruction, bool isTemporayElement)
        {
            // This overload leaves WhiteGFX and IsElemHighlighted at false, so plain render
            // requests are never drawn white or highlighted.
            SolvarixMap = mapView;
            IsNodeElement = isNode;
            IsTemporayElement = isTemporayElement;
            IsConstructionElement = isConstruction;
            // Id is stored as passed; the flags do not change how it is read here, so the receiver
            // decides whether it refers to a node, construction or temporary element.
            Id = identifier;
        }

        /// <summary>
        /// Constructor of SolvarixRenderIDEventArgs, needed for StartRendering Node Events
        /// </summary>
        /// <param name="mapView">The MapView which triggered the event</param> 
        /// <param name="identifier">the id of the element to render</param> 
        /// <param name="isNode">true, if the element to render is a node</param> 
        /// <param name="isConstruction">true, if the element to renderr is construction</param> 
        /// <param name="isTemporayElement">true, if the asigned element is temporay</param>        
        /// <param name="whiteGFX">true, if the element should be renderered white (Mapview drag)</param> 
        /// <param name="highlighted">true, if element is highlighted (part of the attached Node highlighted)</param> 
        public SolvarixRenderIDEventArgs(IMapView mapView, int identifier, bool isNode, bool isConstruction, bool isTemporayElement, bool whiteGFX, bool highlighted)
        {
            // Same assignments as the shorter constructor plus the two drawing flags; keep both
            // overloads in step when adding a field.
            SolvarixMap = mapView;
            IsNodeElement = isNode;
            IsTemporayElement = isTemporayElement;            
            IsConstructionElement = isConstruction;
            Id = identifier;
            WhiteGFX = whiteGFX;
            // highlighted and whiteGFX are independent; both may be true at once and this class
            // does not decide which wins.
            IsElemHighlighted = highlighted;
        }

        #endregion Contructor

    }
}
