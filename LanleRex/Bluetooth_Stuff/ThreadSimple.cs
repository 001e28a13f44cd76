/*
 * Counts upward on one background thread that Start creates and Stop aborts. The Thd field is the
 * only record of whether it runs, so Start throws while Thd is set and Stop throws while it is
 * null.
 */
using System;
using System.Threading;

namespace LanleRex.Bluetooth_Stuff
{
    class ThreadSimple
    {
        private Thread Thd;
        /// <summary>
        /// Never reset, so a restarted thread continues counting from the last value.
        /// </summary>
        private int Value;

        public ThreadSimple()
        {
        }

        public void Start()
        {
            if(Thd != null)
            {
                throw new Exception("Thread Already Running");
            }

            Thd = new Thread(new ParameterizedThreadStart(Run));
            Thd.Start();
        }

        public void Stop()
        {
            if(Thd != null)
            {
                Thd.Abort();
                Thd = null;
            }
            else
            {
                throw new Exception("Thread Already Stopped");
            }
        }

        // Entry point of module thread
        protected virtual void Run(object args)
        {
            try
            {
                while (true)
                {
                    Value++;
                    Console.WriteLine("Value: {0}", Value);
                    // One increment per second. The loop ends only through an exception.
                    System.Threading.Thread.Sleep(1000);
                }
            }

            catch (Exception)
            {

            }

            Thd = null;
        }
    }
}
