/*
 * Prints a localized hardware report. A Translator built from the program's own folder supplies
 * each label by key. SystemInfo supplies the CPU, clock, operating system, RAM, GPU and driver
 * text, and DisplayInfo supplies the mode list and the current mode. Output is one line per fact,
 * then one indented line per mode.
 */
using System;
using PInvoke.WindowsResolution;

namespace CalriRix.Example
{
    // Describes this machine and its display modes, with labels in the language of the first
    // argument (en-us when none).
    internal static class Program
    {
        private static void Main(string[] args)
        {
            Translator t = new Translator(AppDomain.CurrentDomain.BaseDirectory, args.Length > 0 ? args[0] : "en-us");

            SystemInfo info = new SystemInfo();
            Console.WriteLine("{0}: {1} ({2} MHz)", t["cpu"], info.Cpu, info.Clock);
            Console.WriteLine("{0}: {1}", t["os"], info.SistemaOperacional);
            Console.WriteLine("{0}: {1}", t["ram"], info.Ram);
            Console.WriteLine("{0}: {1}", t["gpu"], info.Gpu);
            Console.WriteLine("{0}: {1}", t["driver"], info.DriverVersion);

            DisplayInfo display = new DisplayInfo();
            Console.WriteLine("{0}:", t["modes"]);
            foreach (DevMode dm in display.GetDisplaySettings())
            {
                // Each mode shows its width, height, colour depth in bits per pixel and refresh
                // rate in hertz.
                Console.WriteLine("  {0} x {1}, {2} bits, {3} Hz", dm.dmPelsWidth, dm.dmPelsHeight, dm.dmBitsPerPel, dm.dmDisplayFrequency);
            }
            DevMode current = display.CurrentMode;
            // Only the current mode's size is printed.
            Console.WriteLine("{0}: {1} x {2}", t["current"], current.dmPelsWidth, current.dmPelsHeight);
        }
    }
}
