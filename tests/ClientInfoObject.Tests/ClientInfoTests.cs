/*
 * Checks that Clone returns a separate ClientInfo whose public fields all equal the original's,
 * including mMessage, which is set after construction.
 */
using ClientInfoObject;
using Xunit;

namespace ClientInfoObject.Tests
{
    public class ClientInfoTests
    {
        [Fact]
        public void CloneKeepsEveryFieldAndTheMessage()
        {
            var info = new ClientInfo(CommunicationState.InProcess, "10.0.0.1", "/in", "a.bin",
                "01:00", "01:05", "01:10", 100, 40, "octet", "RRQ");
            info.mMessage = "half way";

            var clone = (ClientInfo)info.Clone();

            Assert.NotSame(info, clone);
            // Reflection walks every public field, so a field added to ClientInfo later is covered
            // without editing this test.
            foreach (var field in typeof(ClientInfo).GetFields())
                Assert.Equal(field.GetValue(info), field.GetValue(clone));
            Assert.Equal("half way", clone.mMessage);
        }
    }
}
