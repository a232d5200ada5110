/*
 * Tests DecimatedDelegate, which calls subscribers grouped by a minimum interval in milliseconds.
 * Interval 0 runs on every Fire; a longer interval runs at most once per interval. A handler that
 * throws is removed, and Fire does not pass the exception on. The second test checks that
 * unsubscribing with the interval used on subscribing empties the delegate, also for a target
 * subscribed with forced asynchronous invoke.
 */
using System;
using System.Threading;
using Ixmebex.Generic.DataTypes.Primitives;
using Xunit;

namespace Ixmebex.Tests
{
    public class DecimatedDelegateTests
    {
        [Fact]
        public void GroupsAreCalledAtMostOncePerIntervalAndThrowersAreDropped()
        {
            var dd = new DecimatedDelegate("test");
            int nEvery = 0, nSlow = 0, nThrower = 0;
            dd.SubscribeTo((s, e) => nEvery++, 0);
            dd.SubscribeTo((s, e) => nSlow++, 301);
            dd.SubscribeTo((s, e) => { nThrower++; throw new InvalidOperationException("handler fault"); }, 0);
            Assert.Equal(3, dd.SubscriberCount);

            for (int i = 0; i < 5; i++)
            {
                dd.Fire(this, EventArgs.Empty);
            }
            Assert.Equal(5, nEvery);
            Assert.Equal(0, nSlow);     // its 300 ms have not passed since subscribing
            Assert.Equal(1, nThrower);  // dropped after the first throw
            Assert.Equal(2, dd.SubscriberCount);

            // 350 ms is longer than the 301 ms interval. The first of the next two fires reaches
            // the slow handler and the second does not, while nEvery goes from 5 to 7.
            Thread.Sleep(350);
            dd.Fire(this, EventArgs.Empty);
            dd.Fire(this, EventArgs.Empty);
            Assert.Equal(1, nSlow);
            Assert.Equal(7, nEvery);
        }

        [Fact]
        public void UnSubscribeRemovesTheHandlerFromItsGroup()
        {
            var dd = new DecimatedDelegate("test");
            int n = 0;
            BaseDelegate h = (s, e) => n++;
            dd.SubscribeTo(h, 0);
            dd.UnSubscribeTo(h, 0);
            dd.Fire(this, EventArgs.Empty);
            Assert.Equal(0, n);
            Assert.Equal(0, dd.SubscriberCount);

            // The same odd interval as on subscribing, and a synchronous target subscribed with forced async.
            dd.SubscribeTo(h, 301);
            dd.UnSubscribeTo(h, 301);
            Assert.Equal(0, dd.SubscriberCount);
            var target = new SyncTarget();
            dd.SubscribeTo(target.Handle, 100, true);
            dd.UnSubscribeTo(target.Handle, 100);
            Assert.Equal(0, dd.SubscriberCount);
        }

        /// <summary>
        /// A handler target that implements IForceSynchronizeInvoke, used only for the forced-async
        /// subscription.
        /// </summary>
        private class SyncTarget : IForceSynchronizeInvoke
        {
            public void Handle(object sender, EventArgs e)
            {
            }
        }
    }
}
