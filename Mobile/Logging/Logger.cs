/*
 * Filters messages by level, rewrites the "LogHost: " marker into a tab-separated level letter,
 * then writes each message to the console and appends it to Log.txt in local storage without
 * waiting. One static AsyncLock is shared by every Logger instance, so appending, reading and
 * archiving never touch the file at the same time. ArchiveLog renames the current file, so the
 * next append starts a fresh Log.txt.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Fabric.Extensions;
using PCLStorage;
using Splat;

namespace Mobile.Logging
{
	internal class Logger : ILogger
	{
		public LogLevel Level { get; set; }

		public Logger()
		{
			Level = LogLevel.Info;
		}

		public void SetDebugLevel(bool debug)
		{
			Level = debug
				        ? LogLevel.Debug
				        : LogLevel.Info;
		}

		public void Write(string message, LogLevel logLevel)
		{
			// Levels compare by enum order, so with the default Info level any Debug message is
			// dropped here.
			if (logLevel < Level)
				return;

			// replace 'LogHost:' in message with current log level
			// format of log level indication is '\t' + X + '\t'
			var m = message.Replace("LogHost: ", "\t" + logLevel.ToString().Substring(0, 1) + "\t");

			// By this point a message "LogHost: started" written at Info reads "\tI\tstarted".
			Console.WriteLine(m);
			// The append is started but not awaited, so Write returns before the line reaches the
			// file.
			AppendFile(m).Forget();
		}

		public void Write(
			Exception exception, [Localizable(false)] string message,
			LogLevel logLevel)
		{
			Write(string.Format("{0} - {1}", message, exception), logLevel);
		}

		public void Write([Localizable(false)] string message, [Localizable(false)] Type type,
		                  LogLevel logLevel)
		{
			Write(message + " - " + type.Name, logLevel);
		}

		public void Write(Exception exception, [Localizable(false)] string message,
		                  [Localizable(false)] Type type, LogLevel logLevel)
		{
			Write(string.Format("{0} - {1} - {2}", message, type.Name, exception), logLevel);
		}

		private async Task<string> ReadFile()
		{
			var folder = FileSystem.Current.LocalStorage;
			var result = await folder.CheckExistsAsync(_fileName);
			// A missing file reads as an empty string rather than failing.
			if (result == ExistenceCheckResult.NotFound)
				return string.Empty;

			using (await _lock.LockAsync())
			{
				var file = await folder.GetFileAsync(_fileName);
				return await file.ReadAllTextAsync();
			}
		}

		/// <summary>
		/// Static, so every Logger shares one lock over the one file; disposing the releaser at the
		/// end of each using block frees the lock for the next waiter.
		/// </summary>
		static readonly AsyncLock _lock = new AsyncLock();
		private static readonly string _fileName = "Log.txt";

		public async Task AppendFile(string contents)
		{
			using (await _lock.LockAsync())
			{
				// Each stored line gets a local-time prefix to the second and ends with a newline.
				var now = DateTime.Now.ToString("yyyy-MM-dd' 'HH:mm:ss");
				contents = now + " " + contents + "\n";
				var folder = FileSystem.Current.LocalStorage;
				var file = await folder.CreateFileAsync(_fileName, CreationCollisionOption.OpenIfExists);
				using (var stream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
				{
					// OpenIfExists keeps the old content, and seeking to the end makes the write
					// append instead of overwriting from the start.
					stream.Seek(0, SeekOrigin.End);
					var buf = Encoding.UTF8.GetBytes(contents);
					await stream.WriteAsync(buf, 0, buf.Length);
				}
			}
		}

		public async Task ArchiveLog()
		{
			using (await _lock.LockAsync())
			{
				var folder = FileSystem.Current.LocalStorage;
				var file = await folder.CreateFileAsync(_fileName, CreationCollisionOption.OpenIfExists);
				// Milliseconds in the archive name keep archives made within the same second
				// apart; FailIfExists makes a name clash throw rather than overwrite.
				var now = DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss:fff");
				await file.RenameAsync("Log.Archive." + now + ".txt", NameCollisionOption.FailIfExists);
			}
		}
	}
}
