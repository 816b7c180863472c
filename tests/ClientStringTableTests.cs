using Xunit;

namespace Obvevan.Tests
{
    public class ClientStringTableTests
    {
        /// <summary>
        /// The client's table is found under the name Resources2 asks for: a readable key gives its
        /// text in either spelling ("Ok" is held as "OK"), a hidden key gives nothing.
        /// </summary>
        [Fact]
        public void ReadableKeysGiveTheirTextAndHiddenKeysNothing()
        {
            Assert.Equal("Ok", Obvevan.Client.Properties.Resources.Ok());
            Assert.Null(Resources2.LocalizedText001());
        }
    }
}
