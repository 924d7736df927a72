/*
 * Event-argument and payload classes that carry signals, button latch states, layer changes and
 * mouse positions. Each class only stores its constructor arguments in public fields.
 * GeneralSignalEventArgs and GeneralSignalPlusEventArgs do not derive from EventArgs, while the
 * others do.
 */
using System;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;


namespace Brimeto.Solvarix.Core.Model
{
    /// <summary>
    /// Pairs a button-bar function with its latched state, the same pair that LatchButtonEventArgs
    /// carries as ID and Latch.
    /// </summary>
    public class ButtonLatch
    {
        public M_buttonbarfunc buttonFunction;
        public bool latched;

        public ButtonLatch(M_buttonbarfunc function, bool latch)
        {
            buttonFunction = function;
            latched = latch;
        }
    }
    public class GeneralSignalEventArgs
    {
        public GeneralSignal Signal;
        public GeneralSignalEventArgs(GeneralSignal signal)
        {
            Signal = signal;
        }

    }
    public class GeneralSignalPlusEventArgs
    {
        public GeneralSignalPlus Signal;
        public object data;
        /// <summary>
        /// flag stays false unless the three-argument constructor sets it.
        /// </summary>
        public bool flag;
        public GeneralSignalPlusEventArgs(GeneralSignalPlus signal, object thedata)
        {
            Signal = signal;
            // A null thedata is skipped, so data keeps its default null in that case.
            if (thedata != null)
                data = thedata;
        }
        public GeneralSignalPlusEventArgs(GeneralSignalPlus signal, object thedata,bool theflag)
        {
            Signal = signal;
            flag = theflag;
            if (thedata != null)
                data = thedata;
        }

    }
    public class SolvarixLicensingEventArgs : EventArgs
    {
        public SolvarixLicensingSignal Signal;
        public object data;
        public SolvarixLicensingEventArgs(SolvarixLicensingSignal signal, object thedata)
        {
            Signal = signal;
            // As in GeneralSignalPlusEventArgs, a null thedata leaves data at its default null.
            if (thedata != null)
                data = thedata;
        }
    }
    public class LatchButtonEventArgs : EventArgs
    {
        public M_buttonbarfunc ID;
        public bool Latch;

        public LatchButtonEventArgs(M_buttonbarfunc functionID, bool latch)
        {
            ID = functionID;
            Latch = latch;
        }
    }
    public class LayersChangedEventArgs : EventArgs
    {
        public LayerChangeSender sender;
        public int layerindex;

        public LayersChangedEventArgs(LayerChangeSender theSender, int newindex)
        {
            sender = theSender;
            layerindex = newindex;
        }
    }
    public class MouseCoordEventArgs : EventArgs
    {
        public int x;
        public int y;
        /// <summary>
        /// coordinate starts as coord.Invalid. The constructors without a coord leave it that way,
        /// and the others call copyfrom on it instead of assigning c.
        /// </summary>
        public coord coordinate = coord.Invalid;
        public bool pendown;
        /// <summary>
        /// zoompanop is false when the three-argument constructor is used.
        /// </summary>
        public bool zoompanop;
        /// <summary>
        /// SearchRadius stays 0 unless the six-argument constructor sets it.
        /// </summary>
        public double SearchRadius;

        public MouseCoordEventArgs(int x, int y, bool pendown)
        {
            this.x = x;
            this.y = y;
            this.pendown = pendown;
        }
        public MouseCoordEventArgs(int x, int y, bool pendown, bool inzoompan)
        {
            this.x = x;
            this.y = y;
            this.pendown = pendown;
            this.zoompanop = inzoompan;
        }
        public MouseCoordEventArgs(int x, int y, coord c, bool pendown, bool inzoompan)
        {
            this.x = x;
            this.y = y;
            this.pendown = pendown;
            // This copies c into the existing coordinate object, so c itself is not stored.
            this.coordinate.copyfrom(c);
            this.zoompanop = inzoompan;
        }
        public MouseCoordEventArgs(int x, int y, coord c, bool pendown, bool inzoompan,double searchRadius)
        {
            this.x = x;
            this.y = y;
            this.pendown = pendown;
            this.coordinate.copyfrom(c);
            this.zoompanop = inzoompan;
            this.SearchRadius = searchRadius;
        }
    }
}
