using System.Windows.Controls;
using Xunit;

namespace Automation.SilverlightPlugin.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void RegistersThenAnswersEachCommandInOrderIgnoresClientIdAndIdlePingButNotBusyPing()
        {
            Canvas page = Page.Root();
            TextBox text = Page.Place(page, new TextBox { Name = "txtName" }, 10, 10);

            // The first command is on its way before the plug-in has asked for any data.
            using (PluginSession session = PluginSession.Open(page, Command.Of("CREATE_AVATAR")))
            {
                Assert.Equal("Configuration:Service;SilverLight;", session.Next());
                Assert.StartsWith("<PluginObjectTree>", session.Next());

                session.Post("ClientID:7");
                session.Post("PING");
                session.Post(Command.Play("TextBox", "txtName", "1|1", "SetText", "Ada"));
                session.Write(Command.Play("TextBox", "txtName", "1|1", "GetValue"));

                Assert.True(Command.Result(session.Reply()).Result);
                Assert.Equal(new[] { "Ada" }, Command.Result(session.Reply()).Values);
                Assert.Null(session.Next(1));

                // A PING that comes while a command runs is answered at once, before its reply.
                session.Post(Command.Search("TextBox", "txtMissing", "1|9", "3"));
                session.Write("PING");
                Assert.Equal("PING:WORKING", session.Next());
                Assert.StartsWith("<PluginObjectNode>", session.Reply());
            }
            Assert.Equal("Ada", text.Text);
        }
    }
}
