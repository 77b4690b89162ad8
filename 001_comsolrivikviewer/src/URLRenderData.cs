/*
 * Fetches report data for a viewer from an HTTP or HTTPS server. Each public request method builds
 * a Properties set containing viewer info, the report parameters parsed from the location's query
 * string, and a "cmd" value, then sends it through SendRequest and OpenStream. A request is tried
 * as a POST first, and is retried as a GET when the POST fails or its Adler32 trailer does not
 * match. OpenStream checks the response content type against the expected format and unwraps gzip
 * bodies. Exports take two steps: GetExportChunkCount opens a response and keeps it in
 * exportStream, then GetNextExportChunk reads it in 4096-byte pieces. Stop sets a shared canceled
 * flag, which the next CheckCanceled call turns into an exception, and it disconnects the tracked
 * connections.
 */
using System;
using java.io;
using java.net;
using java.util;
using java.util.zip;
using javax.net.ssl;
using String = java.lang.String;
using StringBuffer = java.lang.StringBuffer;

namespace com
{
	namespace solrivik
	{
		namespace viewer
		{
			public class URLRenderData : global::java.lang.Object, RenderData
			{
				/// <summary>
				/// Holds one response: its input stream, its connection, and the number of body
				/// bytes still expected. A remaining value of -1 means the length is unknown, which
				/// happens for gzip bodies or when no Content-Length was sent. The static accessors
				/// are the only way the outer class touches these fields.
				/// </summary>
				internal sealed class PageStream : global::java.lang.Object
				{
					private int remaining;

					private InputStream input;

					private URLConnection connection;

					internal PageStream()
					{
					}

					internal static int SetRemaining(PageStream stream, int value)
					{
						stream.remaining = value;
						return value;
					}

					internal static InputStream SetInput(PageStream stream, InputStream value)
					{
						stream.input = value;
						return value;
					}

					internal static URLConnection SetConnection(PageStream stream, URLConnection value)
					{
						stream.connection = value;
						return value;
					}

					internal static InputStream GetInput(PageStream stream)
					{
						return stream.input;
					}

					/// <summary>
					/// Subtracts before the bytes are read; GetNextExportChunk calls this ahead of
					/// the exact 4096-byte read it accounts for.
					/// </summary>
					internal static int ConsumeRemaining(PageStream stream, int amount)
					{
						stream.remaining -= amount;
						return stream.remaining;
					}

					internal static URLConnection GetConnection(PageStream stream)
					{
						return stream.connection;
					}

					internal static int GetRemaining(PageStream stream)
					{
						return stream.remaining;
					}
				}

				private string reportLocation;

				private Properties exportProperties;

				/// <summary>
				/// Localized text logged each time a socket timeout is swallowed and the operation
				/// is retried.
				/// </summary>
				private static readonly string ignoringTimeoutMessage;

				/// <summary>
				/// Report parameters sent with every request through CreateRequestProperties.
				/// SetReportProperty and AddReportParameter store keys lowercased, except in the
				/// encoding-failure path.
				/// </summary>
				private readonly Properties reportProperties;

				private bool promptOnRefresh;

				/// <summary>
				/// Seconds since the epoch at construction, sent as "vgen" on every request.
				/// </summary>
				private long viewerGeneration;

				private string timeZoneId;

				/// <summary>
				/// Set by RefreshPageData; the next CreatePageProperties call reads it once and
				/// then clears it.
				/// </summary>
				private bool refreshRequested;

				/// <summary>
				/// Set by Stop and read by CheckCanceled, which clears it again as it throws.
				/// </summary>
				private bool canceled;

				/// <summary>
				/// The open export response, kept between GetExportChunkCount and
				/// GetNextExportChunk. It becomes null once fully read, or when Reset runs.
				/// </summary>
				private PageStream exportStream;

				/// <summary>
				/// When true, OpenStream always uses GET, BuildUrl drops its length limit, and POST
				/// failures are rethrown instead of retried as GET.
				/// </summary>
				private bool forceUseGet;

				private string cookie;

				private SSLSocketFactory sslSocketFactory;

				private HostnameVerifier hostnameVerifier;

				/// <summary>
				/// Keys are the connections opened by OpenStream so that Stop can disconnect them.
				/// The map holds its keys weakly, so it does not keep finished connections alive.
				/// </summary>
				private WeakHashMap openConnections;

				/// <summary>
				/// Maps a content type, with any parameters stripped, to a short extension. That
				/// extension must prefix-match the requested format.
				/// </summary>
				private static readonly Hashtable mimeTypes;

				private string title;

				private const float ChunkSizeFloat = 4096f;

				private const int ChunkSize = 4096;

				private const string CmdParam = "cmd";

				private const string CmdGroupTree = "get_grouptree";

				private const string CmdPage = "get_pg";

				private const string CmdPageCount = "get_pg_count";

				private const string CmdPageLimit = "get_pg_limit";

				private const string CmdExport = "export";

				private const string CmdPing = "ping";

				internal virtual void ClearCancel()
				{
					this.canceled = false;
				}

				/// <summary>
				/// The ReportLocation setter splits off the query string into reportProperties, so
				/// it must run after reportProperties exists.
				/// </summary>
				public URLRenderData(string location)
				{
					this.reportProperties = new Properties();
					this.viewerGeneration = java.lang.System.currentTimeMillis() / 1000L;
					this.timeZoneId = java.util.TimeZone.getDefault().getID();
					this.openConnections = new WeakHashMap();
					this.ReportLocation = location;
				}

				public URLRenderData(URL url)
				{
					this.reportProperties = new Properties();
					this.viewerGeneration = java.lang.System.currentTimeMillis() / 1000L;
					this.timeZoneId = java.util.TimeZone.getDefault().getID();
					this.openConnections = new WeakHashMap();
					this.ReportLocation = url.toString();
				}

				public virtual string ReportLocation
				{
					get
					{
						return this.reportLocation;
					}
					set
					{
						if (value == null)
						{
							return;
						}
						int index = String.instancehelper_indexOf(value, '?');
						if (index >= 0)
						{
							string query = String.instancehelper_substring(value, index + 1);
							value = String.instancehelper_substring(value, 0, index + 1);
							this.ParseQuery(query);
						}
						else
						{
							value = new StringBuffer().append(value).append("?").toString();
						}
						this.reportLocation = value;
						this.Reset();
					}
				}

				public virtual bool PromptOnRefresh
				{
					get
					{
						return this.promptOnRefresh;
					}
					set
					{
						this.Reset();
						this.promptOnRefresh = value;
					}
				}

				internal virtual void Reset()
				{
					this.exportStream = null;
				}

				/// <summary>
				/// Reads exactly Content-Length bytes. When remaining is -1 or 0, ReadBytes instead
				/// reads until end of stream.
				/// </summary>
				private byte[] ReadAll(PageStream stream)
				{
					return this.ReadBytes(stream, PageStream.GetRemaining(stream), true);
				}

				/// <summary>
				/// Cancellation is checked only once, before reading starts. With a positive
				/// length, the loop fills the buffer until that many bytes arrive. If the stream
				/// ends early, an exact read throws, naming the bytes read and the total requested;
				/// for example, 1000 read of 4096 gives "1000 … 4096". A non-exact read instead
				/// returns the partial bytes, or null if nothing arrived.
				/// </summary>
				private byte[] ReadBytes(PageStream stream, int length, bool exact)
				{
					this.CheckCanceled();
					if (length > 0)
					{
						byte[] buffer = new byte[length];
						int offset = 0;
						while (length > 0)
						{
							int count = PageStream.GetInput(stream).read(buffer, offset, length);
							if (count < 0)
							{
								if (exact)
								{
									string message = new StringBuffer().append(i18n.Localizer.GetString("error.renderdata.wrong_packet_size_received")).append(" ").append(offset).append(" ").append(i18n.Localizer.GetString("error.renderdata.bytes_expected")).append(" ").append(length + offset).toString();
									throw new ViewerException(message);
								}
								if (offset > 0)
								{
									byte[] result = new byte[offset];
									Array.Copy(buffer, 0, result, 0, offset);
									return result;
								}
								return null;
							}
							length -= count;
							offset += count;
						}
						return buffer;
					}
					// A length of zero or less means the size is unknown, so the whole stream is
					// drained in 4096-byte reads.
					ByteArrayOutputStream output = new ByteArrayOutputStream();
					byte[] chunk = new byte[4096];
					int read;
					while ((read = PageStream.GetInput(stream).read(chunk)) != -1)
					{
						output.write(chunk, 0, read);
					}
					return output.toByteArray();
				}

				/// <summary>
				/// On return, the stream's connection, input and remaining count are set. Any
				/// mismatch between the content type and the format throws a ViewerException.
				/// </summary>
				private void OpenStream(PageStream stream, Properties properties, string format, bool useGet)
				{
					bool postAsFallback = false;
					string savedLocation = this.reportLocation;
					useGet = useGet || this.forceUseGet;
					// GET works by putting the query into reportLocation just long enough to build
					// the URL. If BuildUrl returns null because the URL is too long, the
					// parameters are POSTed instead.
					if (useGet)
					{
						string url = this.BuildUrl(properties);
						if (url != null)
						{
							this.reportLocation = url;
						}
						else
						{
							postAsFallback = true;
						}
					}
					URL target = new URL(this.reportLocation);
					// Restores the plain location, so later requests build their query from the
					// '?'-terminated base again.
					this.reportLocation = savedLocation;
					URLConnection connection = target.openConnection();
					if (connection is HttpsURLConnection)
					{
						HttpsURLConnection httpsConnection = (HttpsURLConnection)connection;
						if (this.sslSocketFactory != null)
						{
							httpsConnection.setSSLSocketFactory(this.sslSocketFactory);
						}
						if (this.hostnameVerifier != null)
						{
							httpsConnection.setHostnameVerifier(this.hostnameVerifier);
						}
					}
					if (this.cookie != null)
					{
						connection.setRequestProperty("Cookie", this.cookie);
					}
					// Advertises gzip; a gzip response is unwrapped further down.
					connection.setRequestProperty("Accept-Encoding", "gzip, identity");
					// Registering the connection lets Stop disconnect it from another thread.
					this.openConnections.put(connection, null);
					if (!useGet || postAsFallback)
					{
						// The POST body must be written before connect and getInputStream are
						// called.
						this.WritePostData(properties, connection);
					}
					connection.connect();
					PageStream.SetConnection(stream, connection);
					PageStream.SetInput(stream, connection.getInputStream());
					this.CheckCanceled();
					string setCookie = connection.getHeaderField("Set-Cookie");
					if (setCookie != null)
					{
						this.Cookie = setCookie;
					}
					// getContentLength gives -1 when the server sends no length.
					PageStream.SetRemaining(stream, connection.getContentLength());
					string contentType = connection.getContentType();
					if (contentType == null)
					{
						string message = new StringBuffer().append(i18n.Localizer.GetString("error.renderdata.contentType_returns_null")).append(" ").append(connection.getContentLength()).toString();
						throw new ViewerException(message);
					}
					if (String.instancehelper_equals("gzip", connection.getContentEncoding()))
					{
						// The Content-Length counts compressed bytes, so remaining is set to -1.
						// Readers then read the decompressed data until end of stream.
						PageStream.SetInput(stream, new GZIPInputStream(PageStream.GetInput(stream), 8192));
						PageStream.SetRemaining(stream, -1);
					}
					// Strips parameters such as "; charset=UTF-8" before the table lookup.
					int separator = String.instancehelper_indexOf(contentType, ';');
					if (separator != -1)
					{
						contentType = String.instancehelper_substring(contentType, 0, separator);
					}
					string extension = (string)URLRenderData.mimeTypes.get(contentType);
					// Reached when the type is unknown or does not fit the format. A "bin" body
					// arriving here is read fully and run through Loader.ReadTokens first. Up to
					// 1024 further bytes are hex-dumped into the exception. Any failure while
					// building the dump is only logged. This branch always ends in a
					// ViewerException.
					if (extension == null || !this.MatchesFormat(format, extension))
					{
						if (String.instancehelper_equals("bin", extension))
						{
							Loader loader = new Loader();
							loader.data = this.ReadAll(stream);
							loader.ReadTokens();
						}
						this.CheckCanceled();
						string dump = null;
						try
						{
							byte[] buffer = new byte[1024];
							int count = PageStream.GetInput(stream).read(buffer);
							PageStream.GetInput(stream).close();
							dump = ((count <= 0) ? "no data" : Loader.FormatHexDump(buffer, 0, count));
						}
						catch (System.Exception ex)
						{
							ViewerUtils.PrintStackTrace(ex);
						}
						string message = new StringBuffer().append(i18n.Localizer.GetString("error.renderdata.wrong_mime_type")).append(" ").append(contentType).toString();
						throw new ViewerException(0, message, format, null, null, null, 0, dump);
					}
				}

				/// <summary>
				/// Peeks at the first 6 bytes. Only when they spell exactly "&lt;html&gt;",
				/// case-sensitive, is the whole body returned as a string. Otherwise, mark and
				/// reset rewind the buffered stream and null is returned.
				/// </summary>
				private string ReadHtmlError(InputStream input)
				{
					BufferedInputStream bufferedInput = new BufferedInputStream(input);
					bufferedInput.mark(6);
					byte[] buffer = new byte[6];
					int count = bufferedInput.read(buffer, 0, 6);
					if (count < 0 || !String.instancehelper_equals(String.newhelper(buffer), "<html>"))
					{
						bufferedInput.reset();
						return null;
					}
					ByteArrayOutputStream output = new ByteArrayOutputStream();
					output.write(buffer);
					buffer = new byte[1024];
					int read;
					while ((read = bufferedInput.read(buffer)) != -1)
					{
						output.write(buffer, 0, read);
					}
					return output.toString();
				}

				/// <summary>
				/// Joins the pairs as name=value with "&amp;" between them and none at the end. For
				/// example, cmd=get_pg and page=2 give "cmd=get_pg&amp;page=2", in the order the
				/// Properties enumeration yields. Values are used as stored; only report properties
				/// and export values are encoded earlier.
				/// </summary>
				private string BuildQuery(Properties properties)
				{
					StringBuffer query = new StringBuffer();
					Enumeration names = properties.propertyNames();
					while (names.hasMoreElements())
					{
						string name = (string)names.nextElement();
						string value = properties.getProperty(name, "");
						query.append(name);
						query.append("=");
						query.append(value);
						if (names.hasMoreElements())
						{
							query.append("&");
						}
					}
					return query.toString();
				}

				private byte[] SendRequest(Properties properties, string format)
				{
					return this.SendRequest(properties, format, true);
				}

				/// <summary>
				/// Each loop pass first tries a POST. A ViewerException or IOException from it
				/// falls through to a GET, unless GET is forced, the exception carries prompts, the
				/// user canceled, or the server answered 401. A SocketTimeoutException reaching the
				/// outer catch restarts the pass with a new PageStream. Any other IOException
				/// leaves the loop for error reporting.
				/// </summary>
				private byte[] SendRequest(Properties properties, string format, bool retryOnTimeout)
				{
					// Only logs a warning and a stack trace when called on the AWT event thread;
					// the request still proceeds.
					if (java.awt.EventQueue.isDispatchThread())
					{
						ViewerUtils.Debug("contacting server on EDT...");
						ViewerUtils.PrintStackTrace(new ViewerException("debug info"));
					}
					// With retryOnTimeout false, this returns null without sending anything.
					if (!retryOnTimeout)
					{
						return null;
					}
					PageStream stream;
					IOException failure;
					while (true)
					{
						stream = new PageStream();
						try
						{
							bool postFailed = true;
							try
							{
								this.OpenStream(stream, properties, format, false);
								postFailed = false;
							}
							catch (ViewerException ex)
							{
								// No fallback to GET if GET is already forced, the exception
								// carries prompts, or the user canceled.
								if (this.forceUseGet || (ex.Prompts != null && ex.Prompts.Length > 0) || this.canceled)
								{
									throw;
								}
								ViewerUtils.Debug(new StringBuffer().append("Encountered: ").append(ex.getMessage()).append(" while trying POST request.").toString());
							}
							catch (IOException ex)
							{
								if (PageStream.GetConnection(stream) is HttpURLConnection)
								{
									HttpURLConnection httpConnection = (HttpURLConnection)PageStream.GetConnection(stream);
									int responseCode = httpConnection.getResponseCode();
									if (responseCode == 401)
									{
										throw;
									}
								}
								if (this.forceUseGet || this.canceled)
								{
									throw;
								}
								ViewerUtils.Debug(new StringBuffer().append("Encountered: ").append(ex.getMessage()).append(" while trying POST request.").toString());
							}
							if (!postFailed)
							{
								byte[] data = this.ReadAll(stream);
								string command = properties.get(CmdParam).ToString();
								// Page-count and ping replies are returned without a checksum
								// check. Any other reply whose Adler32 trailer fails is retried as
								// GET, unless GET is forced, in which case the data is returned as
								// is.
								if ((command == null || (!String.instancehelper_equals(command, CmdPageCount) && !String.instancehelper_equals(command, CmdPing))) && !this.VerifyChecksum(data) && !this.forceUseGet)
								{
									ViewerUtils.Debug("Encountered Checksum Problem!");
								}
								else
								{
									return data;
								}
							}
							ViewerUtils.Debug(" => Fallback to HTTP GET Request instead of POST");
							this.OpenStream(stream, properties, format, true);
							return this.ReadAll(stream);
						}
						catch (SocketTimeoutException)
						{
							this.CheckCanceled();
							ViewerUtils.Debug(URLRenderData.ignoringTimeoutMessage);
						}
						catch (IOException ex)
						{
							failure = ex;
							break;
						}
						catch (System.Exception ex)
						{
							try
							{
								PageStream.GetInput(stream).close();
							}
							catch (System.Exception)
							{
							}
							this.CheckCanceled();
							throw ViewerException.CreateViewerException(ex);
						}
					}
					// Turns the failed response into a message. An HTML error page is used whole.
					// Otherwise, a response message over 5 trimmed characters gets the status code
					// appended, so "Internal Server Error" becomes "Internal Server Error (500)",
					// plus a hex dump of up to 1024 error-body bytes. IOExceptions during this
					// diagnosis are ignored.
					ViewerUtils.Error(new StringBuffer().append("Problem when attemping to connect via GET with URL '").append(this.reportLocation).append("'").toString());
					this.CheckCanceled();
					try
					{
						if (PageStream.GetConnection(stream) is HttpURLConnection)
						{
							HttpURLConnection httpConnection = (HttpURLConnection)PageStream.GetConnection(stream);
							InputStream errorStream = httpConnection.getErrorStream();
							string html = this.ReadHtmlError(errorStream);
							if (html != null)
							{
								throw ViewerException.CreateViewerExceptionWithMessage(html, failure);
							}
							string responseMessage = httpConnection.getResponseMessage();
							if (responseMessage != null && String.instancehelper_length(String.instancehelper_trim(responseMessage)) > 5)
							{
								responseMessage = new StringBuffer().append(responseMessage).append(" (").append(httpConnection.getResponseCode()).append(")").toString();
								if (errorStream != null)
								{
									ByteArrayOutputStream output = new ByteArrayOutputStream();
									byte[] buffer = new byte[1024];
									int count = errorStream.read(buffer);
									if (count > 0)
									{
										output.write(buffer, 0, count);
										responseMessage = new StringBuffer().append(responseMessage).append("\n\n\n\n\n").append(Loader.FormatHexDump(output.toByteArray(), 0, output.size())).toString();
									}
								}
								throw ViewerException.CreateViewerExceptionWithMessage(responseMessage, failure);
							}
						}
						if (PageStream.GetInput(stream) != null)
						{
							PageStream.GetInput(stream).close();
						}
					}
					catch (IOException)
					{
					}
					// Used when no HTTP detail produced a message, for example when the connection
					// was never set or was not HTTP.
					throw ViewerException.CreateViewerException(failure);
				}

				/// <summary>
				/// Writes a form-urlencoded body in which every pair, including the last, is
				/// followed by "&amp;". Closing the PrintWriter flushes the body into the
				/// connection.
				/// </summary>
				private void WritePostData(Properties properties, URLConnection connection)
				{
					connection.setDoOutput(true);
					connection.setRequestProperty("Content-Type", "application/x-www-form-urlencoded");
					PrintWriter writer = new PrintWriter(connection.getOutputStream());
					Enumeration names = properties.propertyNames();
					while (names.hasMoreElements())
					{
						string name = (string)names.nextElement();
						string value = properties.getProperty(name, "");
						writer.print(new StringBuffer().append(name).append("=").append(value).append("&").toString());
					}
					writer.close();
				}

				/// <summary>
				/// The promptOnRefresh flag is sent only on the first page request after
				/// RefreshPageData. For example, with PromptOnRefresh false that request carries
				/// promptOnRefresh=0, and later ones carry nothing.
				/// </summary>
				private Properties CreatePageProperties(string command, int page)
				{
					Properties properties = this.CreateRequestProperties();
					if (this.refreshRequested && this.PromptOnRefresh)
					{
						properties.put("promptOnRefresh", "1");
					}
					else if (this.refreshRequested && !this.PromptOnRefresh)
					{
						properties.put("promptOnRefresh", "0");
					}
					this.refreshRequested = false;
					properties.put("cmd", command);
					properties.put("page", String.valueOf(page));
					return properties;
				}

				/// <summary>
				/// The setter leaves the location ending in '?', so the query is normally appended
				/// directly. A URL over 1023 characters yields null unless GET is forced;
				/// OpenStream then sends a POST.
				/// </summary>
				internal virtual string BuildUrl(Properties properties)
				{
					string url = this.reportLocation;
					string query = this.BuildQuery(properties);
					if (!String.instancehelper_endsWith(url, "?"))
					{
						url = new StringBuffer().append(url).append("&").toString();
					}
					url = new StringBuffer().append(url).append(query).toString();
					if (String.instancehelper_length(url) > 1023 && !this.forceUseGet)
					{
						return null;
					}
					return url;
				}

				/// <summary>
				/// A "promptonrefresh" key, in any case, only sets PromptOnRefresh to true or
				/// false; any other value is ignored, and the key is never stored. Other keys are
				/// URL-decoded as UTF-8, lowercased, and then entity-decoded; values are decoded
				/// the same way but keep their case. Malformed % escapes leave the raw text in
				/// place.
				/// </summary>
				private void AddReportParameter(string key, string value)
				{
					try
					{
						if (String.instancehelper_equalsIgnoreCase("promptonrefresh", key))
						{
							if (String.instancehelper_equalsIgnoreCase("true", value))
							{
								this.PromptOnRefresh = true;
							}
							else if (String.instancehelper_equalsIgnoreCase("false", value))
							{
								this.PromptOnRefresh = false;
							}
						}
						else
						{
							string decodedKey;
							string decodedValue;
							try
							{
								decodedKey = String.instancehelper_toLowerCase(URLDecoder.decode(key, "UTF-8"));
								decodedKey = this.DecodeEntities(decodedKey);
							}
							catch (java.lang.IllegalArgumentException ex)
							{
								ViewerUtils.Debug(new StringBuffer().append("Error: ").append(key).append(" could not be decoded. Reason: ").toString());
								ex.printStackTrace(ViewerUtils.GetLogStream());
								decodedKey = key;
							}
							try
							{
								decodedValue = URLDecoder.decode(value, "UTF-8");
								decodedValue = this.DecodeEntities(decodedValue);
							}
							catch (java.lang.IllegalArgumentException ex)
							{
								ViewerUtils.Debug(new StringBuffer().append("Error: ").append(value).append(" could not be decoded. Reason: ").toString());
								ex.printStackTrace(ViewerUtils.GetLogStream());
								decodedValue = value;
							}
							this.reportProperties.put(decodedKey, decodedValue);
						}
					}
					catch (UnsupportedEncodingException ex)
					{
						ViewerUtils.Error(ex.toString());
						this.reportProperties.put(key, value);
					}
				}

				/// <summary>
				/// "data" is treated as "csv". Otherwise the lowercased format must start with the
				/// extension; for example, "RTF" matches both application/rtf and
				/// application/msword.
				/// </summary>
				private bool MatchesFormat(string format, string extension)
				{
					if (String.instancehelper_equalsIgnoreCase(format, "data"))
					{
						format = "csv";
					}
					return String.instancehelper_startsWith(String.instancehelper_toLowerCase(format), extension);
				}

				/// <summary>
				/// Clearing the flag before throwing means one Stop aborts one operation, and later
				/// requests run normally.
				/// </summary>
				private void CheckCanceled()
				{
					if (this.canceled)
					{
						this.canceled = false;
						string message = i18n.Localizer.GetString("error.renderdata.page_rendering_canceled");
						throw new ViewerException(message);
					}
				}

				/// <summary>
				/// Every request starts from these three fields: viewer, vgen, and the time zone ID
				/// captured at construction.
				/// </summary>
				private Properties CreateBaseProperties()
				{
					Properties properties = new Properties();
					properties.put("viewer", "java2");
					properties.put("vgen", String.valueOf(this.viewerGeneration));
					properties.put("timezone", String.valueOf(this.timeZoneId));
					return properties;
				}

				/// <summary>
				/// Both the name and the value of each report property pass through
				/// ViewerUtils.Encode before being sent.
				/// </summary>
				private Properties CreateRequestProperties()
				{
					Properties properties = this.CreateBaseProperties();
					if (this.reportProperties != null)
					{
						Enumeration names = this.reportProperties.propertyNames();
						while (names.hasMoreElements())
						{
							string name = (string)names.nextElement();
							properties.put(ViewerUtils.Encode(name), ViewerUtils.Encode(this.reportProperties.getProperty(name)));
						}
					}
					return properties;
				}

				private Properties CreateGroupTreeProperties()
				{
					Properties properties = this.CreateRequestProperties();
					properties.put("cmd", "get_grouptree");
					return properties;
				}

				private Properties CreatePageCountProperties()
				{
					Properties properties = this.CreateRequestProperties();
					properties.put("cmd", CmdPageCount);
					return properties;
				}

				/// <summary>
				/// The last 4 bytes are a big-endian Adler32 of all the bytes before them, and data
				/// shorter than 4 bytes fails. For example, the 4 bytes 00 00 00 01 pass, because
				/// the Adler32 of no data is 1. Casting the long checksum to int keeps the same 32
				/// bits as the trailer.
				/// </summary>
				private bool VerifyChecksum(byte[] data)
				{
					int position = data.Length - 4;
					if (position < 0)
					{
						return false;
					}
					int expected = ((sbyte)data[position++] << 24) + (data[position++] << 16) + (data[position++] << 8) + data[position++];
					Adler32 adler = new Adler32();
					adler.update(data, 0, data.Length - 4);
					int actual = (int)adler.getValue();
					return actual == expected;
				}

				/// <summary>
				/// The tokenizer returns '&amp;' and '=' as tokens. "a=1&amp;b=2" yields a, =, 1,
				/// &amp;, b, =, 2, so pair (a,1) is added at '&amp;' and pair (b,2) at the end. A
				/// key without '=' gets an empty value. In "a=1=2" the last token wins, giving
				/// value 2. The final call runs even for an empty query.
				/// </summary>
				private void ParseQuery(string query)
				{
					StringTokenizer tokenizer = new StringTokenizer(query, "&=", true);
					bool readingKey = true;
					string key = "";
					string value = "";
					while (tokenizer.hasMoreTokens())
					{
						string token = tokenizer.nextToken();
						if (String.instancehelper_equals(token, "&"))
						{
							this.AddReportParameter(key, value);
							key = "";
							value = "";
							readingKey = true;
						}
						else if (String.instancehelper_equals(token, "="))
						{
							readingKey = false;
						}
						else if (readingKey)
						{
							key = token;
						}
						else
						{
							value = token;
						}
					}
					this.AddReportParameter(key, value);
				}

				/// <summary>
				/// Replaces decimal references such as "&amp;#65;", so "a&amp;#65;b" becomes "aAb".
				/// Non-decimal references such as "&amp;#x41;" are left as they are. Scanning stops
				/// at a "&amp;#" with no following ';'. Advancing one position skips over the
				/// inserted character.
				/// </summary>
				private string DecodeEntities(string text)
				{
					StringBuffer buffer = new StringBuffer(text);
					int position = 0;
					while ((position = buffer.indexOf("&#", position)) >= 0)
					{
						int end = buffer.indexOf(";", position);
						if (end < 0)
						{
							break;
						}
						try
						{
							char character = (char)java.lang.Integer.parseInt(buffer.substring(position + 2, end));
							buffer.delete(position, end + 1);
							buffer.insert(position, character);
						}
						catch (java.lang.NumberFormatException)
						{
						}
						position++;
					}
					return buffer.toString();
				}

				/// <summary>
				/// Pages are numbered from 1. The response is run through Loader.ReadTokens once
				/// before the raw bytes are returned.
				/// </summary>
				public virtual byte[] GetPageData(int page)
				{
					if (page < 1)
					{
						string message = new StringBuffer().append("Page out of allowed range: ").append(page).toString();
						throw new ViewerException(message);
					}
					byte[] data = this.SendRequest(this.CreatePageProperties("get_pg", page), "bin");
					Loader loader = new Loader();
					loader.data = data;
					loader.ReadTokens();
					return data;
				}

				/// <summary>
				/// Clearing canceled keeps an earlier Stop from aborting this request. The "rfsh"
				/// command reaches the server with the promptOnRefresh flag, because
				/// refreshRequested is set first.
				/// </summary>
				public virtual byte[] RefreshPageData(int page)
				{
					this.refreshRequested = true;
					this.canceled = false;
					return this.SendRequest(this.CreatePageProperties("rfsh", page), "bin");
				}

				/// <summary>
				/// A 4-byte reply is a big-endian count; for example, 00 00 01 02 gives 258. Any
				/// other length is run through Loader.ReadTokens and then rejected.
				/// </summary>
				public virtual int GetPageCount()
				{
					byte[] data = this.SendRequest(this.CreatePageCountProperties(), "bin");
					if (data.Length == 4)
					{
						return ((sbyte)data[0] << 24) + (data[1] << 16) + (data[2] << 8) + data[3];
					}
					Loader loader = new Loader();
					loader.data = data;
					loader.ReadTokens();
					string message = new StringBuffer().append("unknown data from the server: ").append((object)data).toString();
					throw new ViewerException(message);
				}

				public virtual bool IsPageLimitExceeded()
				{
					Properties properties = this.CreateRequestProperties();
					properties.put("cmd", CmdPageLimit);
					byte[] data = this.SendRequest(properties, "bin");
					PageLimitLoader reader = new PageLimitLoader();
					reader.data = data;
					reader.ReadTokens();
					return reader.IsPageLimitExceeded();
				}

				/// <summary>
				/// GetExportChunkCount must run first, since it sets exportProperties and opens
				/// exportStream. Once the stream is used up, null is returned. For a Content-Length
				/// of 10000, the calls return 4096, 4096, 1808, then null. With an unknown length,
				/// 4096-byte non-exact reads continue until a read returns null. When exactly 4096
				/// bytes remain, the count drops to 0; the next call drains to end of stream and
				/// returns an empty array, and the call after that returns null.
				/// </summary>
				public virtual byte[] GetNextExportChunk()
				{
					if (this.exportProperties == null)
					{
						string message = i18n.Localizer.GetString("error.renderdata.getChunkCount_needed");
						throw new ViewerException(message);
					}
					while (true)
					{
						try
						{
							if (this.exportStream == null)
							{
								return null;
							}
							if (PageStream.GetRemaining(this.exportStream) < 0)
							{
								byte[] chunk = this.ReadBytes(this.exportStream, 4096, false);
								if (chunk == null)
								{
									this.exportStream = null;
								}
								return chunk;
							}
							if (PageStream.GetRemaining(this.exportStream) < 4096)
							{
								byte[] rest = this.ReadAll(this.exportStream);
								this.exportStream = null;
								return rest;
							}
							PageStream.ConsumeRemaining(this.exportStream, 4096);
							return this.ReadBytes(this.exportStream, 4096, true);
						}
						catch (SocketTimeoutException)
						{
							this.CheckCanceled();
							ViewerUtils.Debug(URLRenderData.ignoringTimeoutMessage);
						}
						catch (System.Exception ex)
						{
							try
							{
								PageStream.GetInput(this.exportStream).close();
							}
							catch (System.Exception)
							{
							}
							this.CheckCanceled();
							throw ViewerException.CreateViewerException(ex);
						}
					}
				}

				/// <summary>
				/// Caller values are encoded, but their names are not, and they override report
				/// properties with the same name. The count is the Content-Length divided by 4096,
				/// rounded up, so 10000 bytes gives 3. An unknown length of -1 rounds up to 0.
				/// </summary>
				public virtual int GetExportChunkCount(Properties properties)
				{
					this.exportProperties = this.CreateRequestProperties();
					this.exportProperties.put("cmd", CmdExport);
					if (properties != null)
					{
						Enumeration names = properties.propertyNames();
						while (names.hasMoreElements())
						{
							string name = (string)names.nextElement();
							this.exportProperties.put(name, ViewerUtils.Encode(properties.getProperty(name)));
						}
					}
					else
					{
						string message = "Null is not supported as argument for getExportChunkCount.";
						throw new java.lang.IllegalArgumentException(message);
					}
					try
					{
						this.exportStream = new PageStream();
						this.OpenStream(this.exportStream, this.exportProperties, this.exportProperties.getProperty("export_fmt"), false);
						return (int)Math.Ceiling(PageStream.GetRemaining(this.exportStream) / 4096d);
					}
					catch (ViewerException ex)
					{
						if (this.forceUseGet || (ex.Prompts != null && ex.Prompts.Length > 0) || this.canceled)
						{
							throw;
						}
						ViewerUtils.Debug(new StringBuffer().append("Encountered: ").append(ex.getMessage()).append(" while trying POST request.").toString());
					}
					catch (SocketTimeoutException)
					{
						this.CheckCanceled();
						ViewerUtils.Debug(URLRenderData.ignoringTimeoutMessage);
					}
					catch (IOException ex)
					{
						if (this.forceUseGet || this.canceled)
						{
							this.CheckCanceled();
							throw ViewerException.CreateViewerException(ex);
						}
						try
						{
							PageStream.GetInput(this.exportStream).close();
						}
						catch (System.Exception)
						{
						}
						ViewerUtils.Debug(new StringBuffer().append("Encountered: ").append(ex.getMessage()).append(" while trying POST request.").toString());
					}
					catch (System.Exception ex)
					{
						try
						{
							PageStream.GetInput(this.exportStream).close();
						}
						catch (System.Exception)
						{
						}
						this.CheckCanceled();
						throw ViewerException.CreateViewerException(ex);
					}
					// Reached after a POST failure that was not rethrown. The export is opened
					// again as GET on a new PageStream.
					try
					{
						ViewerUtils.Debug(" => Fallback to HTTP GET Request instead of POST");
						this.exportStream = new PageStream();
						this.OpenStream(this.exportStream, this.exportProperties, this.exportProperties.getProperty("export_fmt"), true);
						return (int)Math.Ceiling(PageStream.GetRemaining(this.exportStream) / 4096d);
					}
					catch (System.Exception ex)
					{
						try
						{
							PageStream.GetInput(this.exportStream).close();
						}
						catch (System.Exception)
						{
						}
						this.CheckCanceled();
						throw ViewerException.CreateViewerException(ex);
					}
				}

				public virtual byte[] GetGroupTree()
				{
					return this.SendRequest(this.CreateGroupTreeProperties(), "bin");
				}

				public virtual string ReportTitle
				{
					get
					{
						return this.title;
					}
					set
					{
						this.title = value;
					}
				}

				/// <summary>
				/// Keys are lowercased; a null value removes the key. Reset discards any open
				/// export stream, since it was built from the old parameters.
				/// </summary>
				public void SetReportProperty(string key, string value)
				{
					if (value == null)
					{
						this.reportProperties.remove(String.instancehelper_toLowerCase(key));
					}
					else
					{
						this.reportProperties.put(String.instancehelper_toLowerCase(key), value);
					}
					this.Reset();
				}

				/// <summary>
				/// Returns the live table, not a copy, so caller changes affect later requests;
				/// Reset is called for that reason.
				/// </summary>
				public Properties GetProperties()
				{
					this.Reset();
					return this.reportProperties;
				}

				/// <summary>
				/// The key is not lowercased here, unlike in SetReportProperty.
				/// </summary>
				public string GetReportProperty(string key)
				{
					return this.reportProperties.getProperty(key);
				}

				/// <summary>
				/// The new instance gets a fresh vgen and re-parses the '?'-terminated location,
				/// then receives the parameters, cookie, GET mode and TLS settings.
				/// PromptOnRefresh, title, cancel state and export state are not copied.
				/// </summary>
				public virtual RenderData GetCopy()
				{
					URLRenderData copy = new URLRenderData(this.ReportLocation);
					copy.refreshRequested = this.refreshRequested;
					copy.forceUseGet = this.forceUseGet;
					copy.reportProperties.putAll(this.reportProperties);
					copy.cookie = this.cookie;
					copy.sslSocketFactory = this.sslSocketFactory;
					copy.hostnameVerifier = this.hostnameVerifier;
					return copy;
				}

				/// <summary>
				/// The connection map is swapped for a new one before iterating, so connections
				/// opened meanwhile land in the new map. Only HTTP connections are disconnected.
				/// </summary>
				public virtual void Stop()
				{
					this.canceled = true;
					this.SendRequest(this.CreatePageProperties("stop", 1), "bin", false);
					WeakHashMap connections = this.openConnections;
					this.openConnections = new WeakHashMap();
					Iterator iterator = connections.keySet().iterator();
					while (iterator.hasNext())
					{
						URLConnection connection = (URLConnection)iterator.next();
						if (connection != null)
						{
							if (connection is HttpURLConnection)
							{
								((HttpURLConnection)connection).disconnect();
							}
						}
					}
				}

				/// <summary>
				/// Only the phrase is encoded; page and flags are sent as decimal strings.
				/// </summary>
				public virtual byte[] Search(string phrase, int page, int flags)
				{
					Properties properties = this.CreateRequestProperties();
					properties.put("cmd", "search");
					properties.put("phrase", ViewerUtils.Encode(phrase));
					properties.put("page", java.lang.Integer.toString(page));
					properties.put("flags", java.lang.Integer.toString(flags));
					return this.SendRequest(properties, "bin");
				}

				/// <summary>
				/// Reuses the page command with export_fmt=font. It has no page range check and
				/// does not handle the refresh flag.
				/// </summary>
				public virtual byte[] GetFontData(int page)
				{
					Properties properties = this.CreateRequestProperties();
					properties.put("export_fmt", "font");
					properties.put("cmd", "get_pg");
					properties.put("page", java.lang.Integer.toString(page));
					return this.SendRequest(properties, "bin");
				}

				/// <summary>
				/// The ping reply skips the checksum check in SendRequest and is parsed by
				/// ReportCacheLoader.
				/// </summary>
				public virtual void ResetServerCacheTimeout()
				{
					Properties properties = this.CreateRequestProperties();
					properties.put("cmd", CmdPing);
					byte[] data = this.SendRequest(properties, "bin");
					ReportCacheLoader reader = new ReportCacheLoader();
					reader.data = data;
					reader.ReadTokens();
				}

				public virtual bool ForceUseGET
				{
					set
					{
						this.forceUseGet = value;
					}
					get
					{
						return this.forceUseGet;
					}
				}

				public virtual string Cookie
				{
					get
					{
						return this.cookie;
					}
					set
					{
						this.cookie = value;
					}
				}

				public virtual void SetSslSocketFactory(SSLSocketFactory sslsf)
				{
					this.sslSocketFactory = sslsf;
				}

				public virtual void SetHostnameVerifier(HostnameVerifier hv)
				{
					this.hostnameVerifier = hv;
				}

				/// <summary>
				/// application/msword maps to "rtf", so a Word content type satisfies an "rtf"
				/// request in MatchesFormat.
				/// </summary>
				static URLRenderData()
				{
					URLRenderData.ignoringTimeoutMessage = i18n.Localizer.GetString("error.renderdata.ignoring_timeout");
					URLRenderData.mimeTypes = new Hashtable();
					URLRenderData.mimeTypes.put("application/crystalclear", "bin");
					URLRenderData.mimeTypes.put("application/pdf", "pdf");
					URLRenderData.mimeTypes.put("application/ps", "ps");
					URLRenderData.mimeTypes.put("application/msword", "rtf");
					URLRenderData.mimeTypes.put("application/rtf", "rtf");
					URLRenderData.mimeTypes.put("application/jra", "jra");
					URLRenderData.mimeTypes.put("application/jar", "jar");
					URLRenderData.mimeTypes.put("text/rtf", "rtf");
					URLRenderData.mimeTypes.put("application/vnd.ms-excel", "xls");
					URLRenderData.mimeTypes.put("text/x-comma-separated-values", "csv");
					URLRenderData.mimeTypes.put("text/comma-separated-values", "csv");
					URLRenderData.mimeTypes.put("text/xml", "xml");
					URLRenderData.mimeTypes.put("text/plain", "txt");
					URLRenderData.mimeTypes.put("text/html", "htm");
					URLRenderData.mimeTypes.put("image/svg+xml", "svg");
					URLRenderData.mimeTypes.put("image/bmp", "bmp");
					URLRenderData.mimeTypes.put("image/gif", "gif");
					URLRenderData.mimeTypes.put("image/png", "png");
					URLRenderData.mimeTypes.put("image/jpeg", "jpg");
				}
			}
		}
	}
}
