/*
 * ThreadQueue is a producer/consumer queue of command objects guarded by a lock on the queue
 * itself. Add enqueues and pulses one waiter, and Run loops forever taking the next object,
 * waiting on the same monitor while the queue is empty. The constructor calls Start from the
 * ThreadSimple base.
 */
using System;
using System.Threading;
using System.Collections.Generic;


namespace LanleRex.Bluetooth_Stuff
{
    class CommandQueueing
    {
        public CommandQueueing()
        {

        }

        public class ThreadQueue : ThreadSimple     // Example of queued self-managed thread
        {
            private Queue<Object> BleCommand = new Queue<Object>();

            public ThreadQueue()
            {
                this.Start();
            }


            /// <summary>
            /// Pulse must be called while holding the lock; it wakes a Run that is blocked in
            /// Monitor.Wait.
            /// </summary>
            public void Add(Object obj)
            {
                lock (BleCommand)
                {
                    BleCommand.Enqueue(obj);
                    Monitor.Pulse(BleCommand);
                }
            }

            protected override void Run(Object obj)
            {
                while (true)
                {
                    try
                    {
                        Object c = null;

                        lock (BleCommand)
                        {
                            if (BleCommand.Count == 0)
                            {
                                // Wait gives up the lock while blocked and retakes it before
                                // returning, so Add can enqueue meanwhile.
                                Monitor.Wait(BleCommand);
                            }

                            // Here the possibility that new Object added but wake before release.
                            // But, in worst case it process the Object in seconds cycle
                            if (BleCommand.Count > 0)
                                c = BleCommand.Dequeue();
                        }


                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }
            }
        }
    }
}
