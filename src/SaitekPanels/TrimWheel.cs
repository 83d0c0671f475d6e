/*
 * Handles the trim wheel panel, which has no display and reports one input bit per turning
 * direction. ProcessInput marks a direction while its bit is set and, on the first report with
 * that bit clear, queues TrimSpeed copies of the matching TRIMWHEEL event on PanelHandler's shared
 * event queue. A 200 ms timer measures how many set-bit reports arrived since its last run and
 * raises TrimSpeed to 5, 10 or 20 for fast turning, falling back to 1 when input stops or the
 * direction reverses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using HidLibrary;
using System.Timers;
using System.Speech.Recognition;
using TormeLia.SaitekPanels.XmlConfiguration;
using System.Windows;
using TormeLia.SimConnectDefinitions;

namespace TormeLia.SaitekPanels
{
    class TrimWheel : SaitekPanel
    {
        private enum TWButtons
        {
            TRIM_UP = 0x0001,
            TRIM_DOWN = 0x0002
        };

        /// <summary>
        /// The speed timer starts as soon as the panel is created; ShutDown stops it and Revive
        /// restarts it.
        /// </summary>
        public TrimWheel(HidDevice device, Boolean hasDisplay, Boolean hasInput) : base(device, hasDisplay, hasInput)
        {  
            timerTrimSpeed = new System.Timers.Timer();
            timerTrimSpeed.Interval = 200;
            timerTrimSpeed.Elapsed += TimerTrimSpeed_Elapsed;
            timerTrimSpeed.Start();
        }

        protected override void Revive()
        {
            firstInput = true;
            firstOutput = true;

            timerTrimSpeed.Start();
        }

        protected override void ClearDisplay()
        {
        }

        protected override void SetDisplayBuffer()
        {
        }

        protected override void ProcessInput(byte[] data)
        {
            
            int input = GetIntFromInputBuffer(data);
            long ticksnow = DateTime.Now.Ticks;

            // Each report with the bit set adds to the count the timer measures.
            if ((input & (int)TWButtons.TRIM_UP) > 0)
            {
                TriggerTrimUp = true;
                // 2,500,000 ticks of 100 ns is 250 ms; turning up within that time after a down
                // report drops the speed back to 1, so a reversal is not multiplied.
                LastTrimUp = DateTime.Now.Ticks;
                //Set to min speed if last known input on the other side was recent
                if (ticksnow - LastTrimDown < 2500000L)
                {
                    TrimSpeedCounter = 0;
                    TrimSpeed = 1;
                }
                TrimSpeedCounter++;
            }
            // Events go out on the first report after the bit clears, so one step produces one
            // batch.
            if (TriggerTrimUp && (input & (int)TWButtons.TRIM_UP) == 0)
            {
                // Example: with TrimSpeed 10, a single step queues ten TRIMWHEEL_UP events.
                for (int i = 0; i < TrimSpeed; i++)
                {
                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.TRIMWHEEL_UP));
                }
                TriggerTrimUp = false;
            }

            if ((input & (int)TWButtons.TRIM_DOWN) > 0)
            {
                TriggerTrimDown = true;
                LastTrimDown = DateTime.Now.Ticks;
                //Set to min speed if last known input on the other side was recent
                if (ticksnow - LastTrimUp < 2500000L)
                {
                    TrimSpeedCounter = 0;
                    TrimSpeed = 1;
                }
                TrimSpeedCounter++;
            }
            if (TriggerTrimDown && (input & (int)TWButtons.TRIM_DOWN) == 0)
            {
                for (int i = 0; i < TrimSpeed; i++)
                {
                    PanelHandler.Instance._SaitekEventQueue.Enqueue(new SaitekEvent(SAITEK_EVENTS.TRIMWHEEL_DOWN));
                }
                TriggerTrimDown = false;
            }

            lastInput = input;

        }


        private int lastInput = 0;

        private int TrimSpeedCounter = 0; //Counting events per 200ms
        private int LastTrimSpeedCounter = 0; //Counting events per 200ms

        private long LastTrimUp = 0;
        private bool TriggerTrimUp = false;
        private long LastTrimDown = 0;
        private bool TriggerTrimDown = false;

        //Define events
        private SaitekEvent[] defaultEvents = new SaitekEvent[] {

                new SaitekEvent(SAITEK_EVENTS.TRIMWHEEL_UP, new SaitekFlightSimEvent("TrimWheel","ELEV_TRIM_UP","Increment elevator trim up",0,1)),
                new SaitekEvent(SAITEK_EVENTS.TRIMWHEEL_DOWN,new SaitekFlightSimEvent("TrimWheel", "ELEV_TRIM_DN", "Increments elevator trim down",0,1))
        };

        private uint TrimSpeed = 1; //Event multiplier in case of high rate of input
        private System.Timers.Timer timerTrimSpeed = new System.Timers.Timer();

        /// <summary>
        /// Returns a new list each call, though it holds the same SaitekEvent instances as
        /// defaultEvents.
        /// </summary>
        public override List<SaitekEvent> GetDefaultAssignments()
        {
            return defaultEvents.ToList<SaitekEvent>();
        }
        public override List<SaitekVariable> GetAvailableVariables()
        {
            return new List<SaitekVariable>();
        }

        protected override void TurnOffDisplay()
        {

        }

        /// <summary>
        /// With no new reports since the last run, the counter and speed reset to 1 and
        /// LastTrimSpeedCounter is left unchanged.
        /// </summary>
        private void TimerTrimSpeed_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (TrimSpeedCounter == LastTrimSpeedCounter)
            {
                TrimSpeedCounter = 0;
                TrimSpeed = 1;
                return;
            }

            // The checks run in order, so the largest threshold passed wins: 5 new reports give
            // 10. A difference of 1 or 2, or a negative one after a reset, leaves TrimSpeed as it
            // was.
            if (TrimSpeedCounter - LastTrimSpeedCounter > 2)
            {
                TrimSpeed = 5;
            }
            if (TrimSpeedCounter - LastTrimSpeedCounter > 4)
            {
                TrimSpeed = 10;
            }
            if (TrimSpeedCounter - LastTrimSpeedCounter > 6)
            {
                TrimSpeed = 20;
            }


            // Remembers the count so the next run measures only the reports received in between.
            LastTrimSpeedCounter = TrimSpeedCounter;
        }

        protected override void ShutDown()
        {
            timerTrimSpeed.Stop();
        }
    }

}
