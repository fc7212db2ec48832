using Siemens.Common.UI;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part038Tests
    {
        private class Receiver : ISubscriber
        {
            public IMediatorMessage Received;

            public void ReceiveMessage(IMediatorMessage message)
            {
                Received = message;
            }
        }

        [Fact]
        public void MediatorDeliversToSubscribersUntilTheyUnsubscribe()
        {
            Receiver receiver = new Receiver();
            CloseWaitDialog2Message message = new CloseWaitDialog2Message();
            Mediator.Subscribe(receiver, typeof(CloseWaitDialog2Message));
            Mediator.Publish(message);
            Mediator.Unsubscribe(receiver, typeof(CloseWaitDialog2Message));
            Mediator.Publish(new CloseWaitDialog2Message());
            Assert.Same(message, receiver.Received);
        }
    }
}
