/*
 * Turns an antialiasing label such as "4x" or "16xQ" into Enabled, Samples and Quality values,
 * with one mapping for NVIDIA hardware, where Quality depends on the DX10 flag, and a simpler one
 * for other hardware.
 */
using System;

namespace CalriRix
{
    public class FSAA
    {
        public bool Enabled;
        public int Samples;
        public int Quality;

        public FSAA(String aa, bool isNVIDIA, bool isDX10)
        {
            // "0x" turns antialiasing off and leaves Samples and Quality at 0.
            if (aa == "0x")
            {
                Enabled = false;
                return;
            }

            Enabled = true;

            // Unmatched labels still set Enabled but leave Samples at 0.
            if (isNVIDIA)
            {
                switch (aa)
                {
                    case "2x":
                        Samples = 2;
                        break;
                    case "4x":
                        Samples = 4;
                        break;
                    // Non-Q modes keep 4 samples and carry the mode in Quality: "16x" gives
                    // Quality 4, or 16 under DX10.
                    case "8x":
                        Samples = 4;
                        Quality = (isDX10 ? 8 : 2);
                        break;
                    case "16x":
                        Samples = 4;
                        Quality = (isDX10 ? 16 : 4);
                        break;
                    case "8xQ":
                        Samples = 8;
                        Quality = (isDX10 ? 8 : 0);
                        break;

                    case "16xQ":
                        Samples = 8;
                        Quality = (isDX10 ? 16 : 2);
                        break;
                }
            }
            else
            {
                Quality = 0;
                switch (aa)
                {
                    case "2x":
                        Samples = 2;
                        break;
                    case "4x":
                        Samples = 4;
                        break;
                    case "8x":
                        Samples = 8;
                        break;
                }
            }
        }
    }
}
