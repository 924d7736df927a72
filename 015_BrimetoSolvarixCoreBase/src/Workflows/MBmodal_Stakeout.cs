using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    /// <summary>
    /// The point stakeout modal (navigate to, stake or locate a point), opened by
    /// respond_menu_stakeout. The stakeout engine (Intface.Stakeout) tracks the target and the
    /// positions; this modal holds the session, follows the stage the UI reports and fills the
    /// focus graphic (target and distance circle) around the current position.
    /// </summary>
    public class MBmodal_Stakeout : MBmodal_Parent
    {
        private readonly ITranslationManager translationManager;
        private readonly M_buttonbarfunc buttonFunction;
        private readonly List<int> mapSize;
        private StakeoutEventArgs lastStakeoutEvent;
        private double lastMaxCircleRadius;

        public MBmodal_Stakeout(ISolvarix intface, M_buttonbarfunc buttonFunction, List<int> mapSize) : base(intface)
        {
            this.translationManager = DependencyManager.Get<ITranslationManager>();
            this.buttonFunction = buttonFunction;
            this.mapSize = mapSize;
            Store.killfocus();
            SetMyFunction(toolboxtypes.seltool, toolboxcategory.stakeoutchoose);
            Intface.Stakeout.Prepare();
            ResetLastMaxCircleRadius();
            Intface.SendFocusGraphic(true);
            // The point is picked on the map; the stakeout starts on it (Stakeout.OnRequestCoords).
            Intface.Stakeout.GetNode1();
        }

        /// <summary>
        /// The button that opened the stakeout (navigate, stakepoint or locatepoint).
        /// </summary>
        public M_buttonbarfunc ButtonFunction => buttonFunction;

        public override string Name => translationManager.GetTranslationFromId("_modalName13");

        public override bool Recalculate() => false;

        /// <summary>
        /// A stakeout event of the engine (next point, coarse or fine approach): kept as the latest
        /// state and shown on the map; the distance to the target (coarse: its distance, fine: its
        /// east/north offsets) goes to the app's stakeout distance display.
        /// </summary>
        public void StartServiceStakeOut(StakeoutEventArgs fe)
        {
            if (fe == null) return;
            lastStakeoutEvent = fe;
            if (fe.eventMode == StakeOutEventMode.startPointMode)
            {
                ResetLastMaxCircleRadius();
            }
            if (fe.eventMode == StakeOutEventMode.HODIFF_OUTRANGE || fe.eventMode == StakeOutEventMode.OFFSET)
            {
                double distance = fe.eventMode == StakeOutEventMode.OFFSET ? System.Math.Sqrt(fe.offsetX * fe.offsetX + fe.offsetY * fe.offsetY) : fe.distance;
                var unit = Model.Model.Instance.UnitManager.distanceunit;
                Intface.SendUpdateStakeoutDistance($"{Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(distance, unit)} {Brimeto.Solvarix.Tools.SolvarixString.getunitsShort(unit)}");
            }
            Intface.RedrawMap(RedrawMapMode.ItemsOnly);
        }

        public StakeoutEventArgs LastStakeoutEvent => lastStakeoutEvent;

        public void UpdateStakeStage(StakeOutStage newstage)
        {
            Intface.Stakeout.Stakestage = newstage;
            Intface.RedrawMap(RedrawMapMode.ItemsOnly);
        }

        /// <summary>
        /// Puts the target and the distance circle around it into the focus graphic for the current
        /// position and returns the circle radius (0 when there is no target or position). The circle
        /// is the band of CircleValues the distance falls into; it only grows again after
        /// ResetLastMaxCircleRadius.
        /// </summary>
        public double FillFocusStakeout(coord currentPosition)
        {
            IStakeout stakeout = Intface.Stakeout;
            if (stakeout == null || stakeout.StakeOutTarget < 0 || !currentPosition.IsValid())
                return 0.0;

            coord target = Store.coordAtIndex(stakeout.StakeOutTarget);
            if (!target.IsValid())
                return 0.0;

            double dx = target.x - currentPosition.x;
            double dy = target.y - currentPosition.y;
            double distance = System.Math.Sqrt(dx * dx + dy * dy);

            double radius = 0.0;
            double[] bands = stakeout.CircleValues;
            for (int i = bands.Length - 1; i >= 0; i--)
            {
                if (distance < bands[i])
                {
                    radius = bands[i];
                    break;
                }
            }
            if (radius <= 0.0 && bands.Length > 0)
                radius = bands[0];

            if (lastMaxCircleRadius <= 0.0 || radius < lastMaxCircleRadius)
                lastMaxCircleRadius = radius;

            Store.killfocus();
            Store.addtofocus(target, Kolor.Red, "S");
            Store.addCircRadtofocus(lastMaxCircleRadius);
            return lastMaxCircleRadius;
        }

        public void ResetLastMaxCircleRadius()
        {
            lastMaxCircleRadius = 0.0;
        }

        /// <summary>
        /// The stakeout's end (MainActivity.ExitStakeoutFunctionality broadcasts StakeoutExit) closes
        /// the session; the app sets its own bar.
        /// </summary>
        protected override void BroadcastHandler(object sender, MainButtonEventArgs fe)
        {
            if (fe.func == M_buttonbarfunc.StakeoutExit)
                Close(true);
        }

        public override bool HandleBack()
        {
            Intface.Stakeout.HandleBackPressedOrDiscard();
            return true;
        }

        protected override void CancelProcesses()
        {
            Intface.Stakeout.ClearSnapNavigationhandler();
            Intface.Stakeout.StopAndCleanup(0);
            Store.killfocus();
            Intface.SendFocusGraphic(false);
        }
    }
}
