/*
 * Exercises platform invoke against a native library. Main calls each imported function in turn
 * with fixed inputs and prints what comes back: plain return values, out and ref parameters, an
 * array, delegates passed as callbacks, structs, a StringBuilder buffer, and a call whose failure
 * HRESULT becomes a managed exception. Callback, Adder and Multiplier are the managed methods
 * handed to native code as function pointers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace CallC
{
    /// <summary>
    /// Struct layout is sequential by default, so the three ints cross the boundary as one
    /// contiguous block in x, y, z order.
    /// </summary>
    public struct Coordinate
    {
        public int x;
        public int y;
        public int z;
    }

    class Program
    {
        [DllImport("c_test_lib.dll")]
        public static extern int Sum(int a, int b);

        [DllImport("c_test_lib.dll")]
        public static extern void Square(int input, out int output);

        [DllImport("c_test_lib.dll")]
        public static extern void Square2(ref int a);

        [DllImport("c_test_lib.dll")]
        public static extern void DoubleElements(int[] a, int n);

        public delegate void CBFUNC(int a);

        [DllImport("c_test_lib.dll")]
        public static extern void DoCallback(CBFUNC f, int a);

        public delegate int CBFUNC2(int a, int b);

        [DllImport("c_test_lib.dll")]
        public static extern int DoComplexCallback(CBFUNC2 f, int a, int b);

        [DllImport("c_test_lib.dll")]
        public static extern void AddCoordinates(Coordinate a, Coordinate b, ref Coordinate c);

        [DllImport("c_test_lib.dll")]
        public static extern void Reverse(StringBuilder s);

        /// <summary>
        /// With PreserveSig false, the native return value is treated as an HRESULT, and a failure
        /// code is thrown as an exception that Main catches.
        /// </summary>
        [DllImport("c_test_lib.dll", PreserveSig = false)]
        public static extern void BeCareful();

        static void Main(string[] args)
        {
            // Sum
            Console.WriteLine(Sum(1, 2));

            // Square
            int a;
            Square(2, out a);
            Console.WriteLine(a);

            // Square2 ref
            int b = 3;
            Square2(ref b);
            Console.WriteLine(b);

            // Double elements
            int[] c = { 1, 2, 3 };
            // The int array is pinned for the call, so native writes to its elements show up in c
            // afterwards; the length goes separately because only a pointer crosses over.
            DoubleElements(c, c.Length);
            List<int> c_list = new List<int>(c);
            c_list.ForEach(delegate(int e) { Console.Write("{0}\t", e); });
            Console.WriteLine();

            // Callbacks
            DoCallback(Callback, 1);
            Console.WriteLine(DoComplexCallback(Adder, 1, 2));
            Console.WriteLine(DoComplexCallback(Multiplier, 1, 2));

            // structs
            Coordinate c1, c2;
            c1.x = 1;
            c1.y = 2;
            c1.z = 3;
            c2.x = 4;
            c2.y = 5;
            c2.z = 6;
            // A ref argument must be definitely assigned, so c3 is zero-initialized first.
            Coordinate c3 = new Coordinate();

            AddCoordinates(c1, c2, ref c3);
            Console.WriteLine("({0},{1},{2})", c3.x, c3.y, c3.z);

            // strings
            StringBuilder sb = new StringBuilder();
            sb.Append("Hello world!");
            // The StringBuilder is marshaled as a writable character buffer, and its contents are
            // copied back after the call.
            Reverse(sb);
            Console.WriteLine(sb.ToString());

            // exception handling
            try
            {
                BeCareful();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public static void Callback(int a)
        {
            Console.WriteLine("Callback: {0}", a);
        }

        public static int Adder(int a, int b)
        {
            return a + b;
        }

        public static int Multiplier(int a, int b)
        {
            return a * b;
        }
    }
}
