using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using TormeLia.VirtualGauges;
using Xunit;

namespace TormeLia.Tests
{
    /// <summary>
    /// The web gauge server over HTTP on a free loopback port, with what runs without WPF and
    /// System.Drawing: the image list and updates cannot be served here, since WebImageItem takes
    /// a Bitmap and serializing WebUpdateItem reflects over UpdateBase64(Bitmap). The web API
    /// server has no test: its _SusQueue holds ScriptHandlerWorker.webDataStruct, and loading
    /// that nested struct loads the WPF window around it, so the server cannot be constructed on
    /// the plain runtime.
    /// </summary>
    public class WebServerTests
    {
        static string FreePrefix()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/webfips/";
        }

        static HttpClient Client()
        {
            return new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
        }

        [Fact]
        public async Task GaugeServerServesPageAndQueuesPostedMouseEvents()
        {
            string prefix = FreePrefix();
            WebFipAjaxServer server = new WebFipAjaxServer();
            server.Start(prefix);
            try
            {
                using (HttpClient client = Client())
                {
                    Assert.Contains("<script>", await client.GetStringAsync(prefix));

                    HttpResponseMessage ok = await client.PostAsync(prefix + "mouse", new StringContent("{\"gaugeId\":2,\"type\":1,\"posX\":10,\"posY\":20,\"delta\":-120}"));
                    Assert.Equal(HttpStatusCode.OK, ok.StatusCode);
                    Assert.True(server._mouseEvents.TryDequeue(out WebMouseEvent evt));
                    Assert.Equal(2, evt.gaugeId);
                    Assert.Equal(MOUSE_EVT_TYPE.WHEEL, evt.type);
                    Assert.Equal(10, evt.posX);
                    Assert.Equal(20, evt.posY);
                    Assert.Equal(-120, evt.delta);

                    HttpResponseMessage bad = await client.PostAsync(prefix + "mouse", new StringContent("{\"gaugeId\":"));
                    Assert.Equal(HttpStatusCode.BadRequest, bad.StatusCode);
                    Assert.True(server._mouseEvents.IsEmpty);
                }
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
