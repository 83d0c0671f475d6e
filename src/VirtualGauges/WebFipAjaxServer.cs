using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace TormeLia.VirtualGauges
{
    /// <summary>
    /// Serves the web gauges to browsers under the prefix given to Start: the page itself, the
    /// image layers of every gauge ("images") and their latest state ("update"); it takes the
    /// clicks and wheel turns the page posts ("mouse"). The handler fills the queues on its own
    /// thread; only the listener thread reads them and keeps the gauges, so it needs no lock.
    /// </summary>
    public class WebFipAjaxServer
    {
        public readonly ConcurrentQueue<WebImageItem> _images = new ConcurrentQueue<WebImageItem>();
        public readonly ConcurrentQueue<WebUpdateItem> _imageUpdates = new ConcurrentQueue<WebUpdateItem>();
        public readonly ConcurrentQueue<int> _toRemove = new ConcurrentQueue<int>();
        public readonly ConcurrentQueue<bool> _forceRefresh = new ConcurrentQueue<bool>();
        public readonly ConcurrentQueue<WebMouseEvent> _mouseEvents = new ConcurrentQueue<WebMouseEvent>();

        private HttpListener listener;

        // gaugeId -> layer index -> layer, sorted so the page stacks the layers in order
        private SortedDictionary<int, SortedDictionary<int, WebImageItem>> gauges = new SortedDictionary<int, SortedDictionary<int, WebImageItem>>();
        private Dictionary<int, Dictionary<int, WebUpdateItem>> updates = new Dictionary<int, Dictionary<int, WebUpdateItem>>();

        // Counts every change of the layers; a page that sees a new count reloads the image list.
        private int refreshCount = 0;

        /// <summary>
        /// Throws when the prefix cannot be bound; otherwise returns at once and serves on a
        /// background thread until Stop.
        /// </summary>
        public void Start(string prefix)
        {
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();

            Thread listenerThread = new Thread(Listen);
            listenerThread.IsBackground = true;
            listenerThread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Listen()
        {
            try
            {
                while (listener.IsListening)
                {
                    Task<HttpListenerContext> next = listener.GetContextAsync();
                    // The queues are read every 100 ms even when no browser asks, so they do not
                    // grow while nobody watches.
                    while (!next.Wait(100))
                    {
                        if (!listener.IsListening)
                        {
                            return;
                        }
                        ReadQueues();
                    }
                    ReadQueues();
                    ProcessRequest(next.Result);
                }
            }
            catch
            {
                // the listener was closed
            }
        }

        /// <summary>
        /// Removals are read before new layers, since the handler queues the removal of a changed
        /// gauge before its new layers.
        /// </summary>
        private void ReadQueues()
        {
            while (_toRemove.TryDequeue(out int gaugeId))
            {
                gauges.Remove(gaugeId);
                updates.Remove(gaugeId);
                refreshCount++;
            }
            while (_images.TryDequeue(out WebImageItem wii))
            {
                if (!gauges.TryGetValue(wii.wui.gaugeId, out SortedDictionary<int, WebImageItem> layers))
                {
                    layers = new SortedDictionary<int, WebImageItem>();
                    gauges.Add(wii.wui.gaugeId, layers);
                }
                layers[wii.wui.idx] = wii;
                refreshCount++;
            }
            while (_forceRefresh.TryDequeue(out bool _))
            {
                refreshCount++;
            }
            while (_imageUpdates.TryDequeue(out WebUpdateItem wui))
            {
                if (gauges.ContainsKey(wui.gaugeId))
                {
                    if (!updates.TryGetValue(wui.gaugeId, out Dictionary<int, WebUpdateItem> items))
                    {
                        items = new Dictionary<int, WebUpdateItem>();
                        updates.Add(wui.gaugeId, items);
                    }
                    items[wui.idx] = wui;
                }
            }
        }

        private void ProcessRequest(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            string answer = "";
            string contentType = "application/json";
            try
            {
                string path = context.Request.Url.AbsolutePath;
                string name = path.Substring(path.LastIndexOf('/') + 1);

                if (name.Equals("images"))
                {
                    List<WebImageItem> images = new List<WebImageItem>();
                    foreach (SortedDictionary<int, WebImageItem> layers in gauges.Values)
                    {
                        images.AddRange(layers.Values);
                    }
                    answer = JsonConvert.SerializeObject(new { refresh = refreshCount, columns = Definitions.Instance.WebFipColumns, images = images });
                }
                else if (name.Equals("update"))
                {
                    List<WebUpdateItem> items = new List<WebUpdateItem>();
                    foreach (Dictionary<int, WebUpdateItem> layers in updates.Values)
                    {
                        items.AddRange(layers.Values);
                    }
                    answer = JsonConvert.SerializeObject(new { refresh = refreshCount, items = items });
                }
                else if (name.Equals("mouse"))
                {
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding))
                    {
                        WebMouseEvent evt = JsonConvert.DeserializeObject<WebMouseEvent>(reader.ReadToEnd());
                        if (evt != null)
                        {
                            _mouseEvents.Enqueue(evt);
                        }
                    }
                    answer = "{}";
                }
                else
                {
                    // any other name under the prefix gets the page
                    using (Stream page = Assembly.GetExecutingAssembly().GetManifestResourceStream("TormeLia.VirtualGauges.WebFips.index.html"))
                    using (StreamReader reader = new StreamReader(page))
                    {
                        answer = reader.ReadToEnd();
                    }
                    contentType = "text/html";
                }
            }
            catch (JsonException)
            {
                response.StatusCode = 400;
            }
            catch
            {
                response.StatusCode = 500;
            }

            try
            {
                byte[] buffer = Encoding.UTF8.GetBytes(answer);
                response.ContentType = contentType + "; charset=utf-8";
                response.ContentLength64 = buffer.Length;
                response.OutputStream.Write(buffer, 0, buffer.Length);
                response.Close();
            }
            catch
            {
                // the browser went away
                response.Abort();
            }
        }
    }
}
