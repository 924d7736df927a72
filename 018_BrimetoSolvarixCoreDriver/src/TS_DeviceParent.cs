/*
 * Base for device drivers that share one ISolvarix interface. Setting Running or IsTracking stores
 * the flag and reports it through that interface. Setting ResectionIndex looks up the matching
 * resection node in the interface's store. The virtual members give defaults that subclasses
 * override: StartTS returns true, the tracking calls do nothing and the model is BrimetoS6.
 * lockobject guards lockedToTarget.
 */
using System;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Driver
{
    public class TS_DeviceParent : IDisposable, ITSUnit
    {
        /// <summary>
        /// Starts at -1 until ResectionIndex is set, and resNode is looked up from it.
        /// </summary>
        protected int resnodeindex = -1;
        protected ISolvarix _intaface;
        protected object lockobject = new object();
        protected bool lockedToTarget = false;
        protected resnode resNode = null;

        bool _isTracking;
        bool _running;
        public TS_DeviceParent(ISolvarix iface)
        {
            _intaface = iface;
        }
        /// <summary>
        /// The bool argument is ignored, so this behaves like the one-argument constructor.
        /// </summary>
        public TS_DeviceParent(ISolvarix iface, bool dummy)
        {
            _intaface = iface;
        }

        public bool Running
        {
            get { return _running; }
            set
            {
                _running = value;
                // The event is sent on every set, even when the value does not change.
                _intaface.SendTSrunningEvent(_running);

            }
        }
        public bool IsTracking
        {
            get
            {
                return _isTracking;
            }
            set
            {
                _isTracking = value;
                // Only drivers whose TS_model returns LeicaDriver send the resection tracking
                // signals, so the base model never sends them.
                if (TS_model == TotalStationModel.LeicaDriver)
                {
                    _intaface.SendGeneralSignal(this, _isTracking ? GeneralSignal.ResectionTrackingStarted : GeneralSignal.ResectionTrackingEnded);
                }
            }
        }

        public bool LockedToTarget { get {
                // Reading under lockobject orders this read with any writer that holds the same
                // lock.
                lock (lockobject)
                {
                    return lockedToTarget;
                }
            } }

        public int ResectionIndex { get { return resnodeindex; }
            set
            {
                resnodeindex = value;
                // resNode is looked up again on each set, so it always matches the current index,
                // and it holds whatever the store returns.
                resNode = _intaface.Store.FindResectionAtNodeIndex(resnodeindex);
            }  
        }


        public virtual TotalStationModel TS_model { get { return TotalStationModel.BrimetoS6; } }
        /// <summary>
        /// This is a debugging feature. Specifically it is designed to help verify if a TS has enogh precision to track
        /// </summary>
        public virtual bool SupportsTrackingAnglesAlways { get { return false; } }
        public virtual bool SupportsRobotic { get { return false; } }


        public virtual bool StartTS()
        {
            return true;
        }
        public virtual void StartTracking()
        {
           
        }

       
        public virtual void StopTracking(bool withFollowingMeasure)
        {
            
        }

        public virtual void RestartTracking()
        {
           
        }

        public void Dispose()
        {
        }
    }
}
