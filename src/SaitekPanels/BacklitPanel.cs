/*
 * Drives a backlit HID panel of 24 tiles that takes no input and offers no variables. Callers set
 * tile colors 0 to 3 with SetTile. On each pass, SetDisplayBuffer follows the power state, sends a
 * one-time startup run of feature reports, then packs every tile into bits of a 7-byte buffer.
 * Byte 0 of that buffer carries the report id, and bytes 1 to 3 and 4 to 6 hold one bit per tile.
 */
using HidLibrary;
using System;
using System.Linq;
using System.Collections.Generic;

namespace TormeLia.SaitekPanels
{
    public class BacklitPanel : SaitekPanel
    {
        private SaitekEvent[] defaultEvents = new SaitekEvent[] { };
        private SaitekVariable[] availableVars = new SaitekVariable[] { };
        /// <summary>
        /// Color per tile, 0 to 3; TurnTile packs the 24 tiles as three sections of eight bits.
        /// </summary>
        int[] tiles = new int[24];

        /// <summary>
        /// Values run 0 to 3 in this order, the same color numbers that TurnTile and TurnPanel
        /// switch on.
        /// </summary>
        public enum LED_COLORS
        {
            OFF,
            RED,
            GREEN,
            YELLOW
        }

        public BacklitPanel(HidDevice device, bool hasDisplay, bool hasInput) : base(device, hasDisplay, hasInput)
        {
            // Makes the first powered SetDisplayBuffer send the startup reports before any tile
            // data.
            firstOutput = true;
            // TurnTile writes up to index 6, so a missing or shorter buffer from the base is
            // replaced; lastOutputbuffer is reset only in that case.
            if (displayBuffer == null || displayBuffer.Length < 7)
            {
                displayBuffer = new byte[7];
                lastOutputbuffer = new byte[7];
            }
            for (int i = 0; i < this.tiles.Length; i++)
                this.tiles[i] = 0;
        }

        public void SetTile(int index, int color)
        {
            // Indexes outside 0 to 23 are ignored and the color is not checked; TurnTile leaves a
            // tile's bits as they were for values other than 0 to 3.
            if (index >= 0 && index < tiles.Length)
                this.tiles[index] = color;
        }

        public void LogState()
        {
            for (int i = 0; i < tiles.Length; i++)
                Definitions.Instance.StartupLog("Tile " + i + ", " + tiles[i]);
            WriteBufferToConsole(displayBuffer);
        }

        protected override void Revive()
        {
        }

        protected override void ClearDisplay()
        {
            for (int i = 0; i < displayBuffer.Length; i++)
                displayBuffer[i] = 0;
            displayBuffer[0] = 0xb8;
            this.device.WriteFeatureData(displayBuffer);
        }

        public void Test()
        {
            // Trace: at i = 0 tile 0 gets 1 and b drops to 0, so tile 0 ends at 1 and tiles 1 to
            // 23 end at 0.
            byte b = 1;
            for (int i = 0; i < tiles.Length; i++)
            {
                tiles[i] = b;
                if (i % 8 == 0)
                    b = 0;
            }
        }

        protected override void SetDisplayBuffer()
        {
            // The display turns on when master power is on or the profile ignores power. It turns
            // off, clearing the panel once, when neither holds.
            if (!this.displayOn && (dataStore.electricalMaster || profile.SaitekIgnorePower))
            {
                this.displayOn = true;
            }
            else if (this.displayOn && (!dataStore.electricalMaster && !profile.SaitekIgnorePower))
            {
                this.displayOn = false;
                ClearDisplay();
                return;
            }
            if (!this.displayOn)
                return;
            // Runs once per panel object. A 0xB2 report with value 0 is followed by the full
            // buffer under id 0xB2, twice. Then come 0xB2 reports with values 5 to 100 in steps of
            // 5, and byte 0 becomes 0xB8 for later writes.
            if (firstOutput)
            {
                firstOutput = false;
                this.SB2(0);
                displayBuffer[0] = 0xB2;
                this.device.WriteFeatureData(displayBuffer);
                this.SB2(0);
                displayBuffer[0] = 0xB2;
                this.device.WriteFeatureData(displayBuffer);
                this.SB2(5);
                this.SB2(10);
                this.SB2(15);
                this.SB2(20);
                this.SB2(25);
                this.SB2(30);
                this.SB2(35);
                this.SB2(40);
                this.SB2(45);
                this.SB2(50);
                this.SB2(55);
                this.SB2(60);
                this.SB2(65);
                this.SB2(70);
                this.SB2(75);
                this.SB2(80);
                this.SB2(85);
                this.SB2(90);
                this.SB2(95);
                this.SB2(100);
                displayBuffer[0] = 0xb8;
            }
            // Only fills displayBuffer; no tile data is sent to the device here.
            for (int i = 0; i < tiles.Length; i++)
                TurnTile(i, tiles[i]);
        }

        private void TurnTile(int index, int color)
        {
            // Example: index 10 gives section 1 and pos 2, so mask 4 in bytes 2 and 5; color 2
            // sets that bit in byte 2 and clears it in byte 5.
            int section = index / 8;
            int pos = index - (section * 8);

            switch (color)
            {
                case 0:
                    // 255 minus the bit value is a mask that clears only that bit; for pos 0 to 7
                    // Math.Pow gives a whole number, so the conversion is exact.
                    displayBuffer[1 + section] = Convert.ToByte(displayBuffer[1 + section] & Convert.ToInt32(255 - Math.Pow(2, pos)));
                    displayBuffer[4 + section] = Convert.ToByte(displayBuffer[4 + section] & Convert.ToInt32(255 - Math.Pow(2, pos)));
                    return;
                case 1:
                    displayBuffer[1 + section] = Convert.ToByte(displayBuffer[1 + section] & Convert.ToInt32(255 - Math.Pow(2, pos)));
                    displayBuffer[4 + section] = Convert.ToByte(displayBuffer[4 + section] | Convert.ToInt32(Math.Pow(2, pos)));
                    return;
                case 2:
                    displayBuffer[1 + section] = Convert.ToByte(displayBuffer[1 + section] | Convert.ToInt32(Math.Pow(2, pos)));
                    displayBuffer[4 + section] = Convert.ToByte(displayBuffer[4 + section] & Convert.ToInt32(255 - Math.Pow(2, pos)));
                    return;
                case 3:
                    displayBuffer[1 + section] = Convert.ToByte(displayBuffer[1 + section] | Convert.ToInt32(Math.Pow(2, pos)));
                    displayBuffer[4 + section] = Convert.ToByte(displayBuffer[4 + section] | Convert.ToInt32(Math.Pow(2, pos)));
                    return;
                default:
                    return;
            }
        }

        private void TurnPanel(int color)
        {
            // Sets every bit of a byte group at once, with the same byte pairing as TurnTile; an
            // unknown color leaves bytes 1 to 6 as they are but still writes.
            switch (color)
            {
                case 0:
                    for (int i = 1; i <= 6; i++)
                        displayBuffer[i] = 0;
                    break;
                case 1:
                    displayBuffer[1] = 0;
                    displayBuffer[2] = 0;
                    displayBuffer[3] = 0;
                    displayBuffer[4] = 255;
                    displayBuffer[5] = 255;
                    displayBuffer[6] = 255;
                    break;
                case 2:
                    displayBuffer[1] = 255;
                    displayBuffer[2] = 255;
                    displayBuffer[3] = 255;
                    displayBuffer[4] = 0;
                    displayBuffer[5] = 0;
                    displayBuffer[6] = 0;
                    break;
                case 3:
                    for (int i = 1; i <= 6; i++)
                        displayBuffer[i] = 255;
                    break;
            }
            this.device.WriteFeatureData(displayBuffer);
        }

        private void SB2(byte state)
        {
            byte[] b = new byte[2];
            b[0] = 0xb2;
            b[1] = state;
            this.device.WriteFeatureData(b);
        }

        protected override void ProcessInput(byte[] data)
        {
        }

        public override List<SaitekEvent> GetDefaultAssignments()
        {
            // Both lists come from empty arrays, so each call returns a new empty list.
            return this.defaultEvents.ToList<SaitekEvent>();
        }

        protected override void TurnOffDisplay()
        {
            // Starts at 1 so byte 0 keeps its current report id; firstOutput stays false, so a
            // later power-on skips the startup run.
            for (int i = 1; i < displayBuffer.Length; i++)
                displayBuffer[i] = 0;
            this.displayOn = false;
            this.device.WriteFeatureData(displayBuffer);
        }

        protected override void ShutDown()
        {
        }

        public override List<SaitekVariable> GetAvailableVariables()
        {
            return this.availableVars.ToList<SaitekVariable>();
        }
    }
}
