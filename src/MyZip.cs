/*
 * Two entry points feed one worker. UnZipFile wraps a file path or downloaded bytes in a stream
 * factory. Start resets the shared volatile flags and runs Extract on a new thread. Extract walks
 * the archive twice: first it sums the entry sizes, then it writes each entry under destDir and
 * raises progressOverall as bytes land.
 */
using System;
using System.IO;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

// Unzips a package into a folder on a background thread. The caller polls progressOverall (0 to 100) and
// m_bUnZipCom, which turns true once every file is written. A failed unzip is logged and never completes.
public class MyZip
{
    public volatile bool m_bUnZipCom = false;
    public volatile float progressOverall = 0;

    public void UnZipFile(string zipPath, string destDir)
    {
        // The file is opened inside the worker, so a missing path ends as a logged error rather
        // than an exception thrown to the caller.
        Start(() => File.OpenRead(zipPath), destDir, 4096);
    }

    // Unzips the downloaded bytes of www, copying through a buffer of bufferSize bytes.
    public void UnZipFile(WWW www, int bufferSize, string destDir)
    {
        // The bytes are read here, on the calling thread, so the worker only ever touches the
        // captured array.
        byte[] data = www.bytes;
        Start(() => new MemoryStream(data), destDir, bufferSize);
    }

    private void Start(Func<Stream> open, string destDir, int bufferSize)
    {
        m_bUnZipCom = false;
        progressOverall = 0;
        Thread worker = new Thread(() =>
        {
            try
            {
                // A buffer size of zero or less becomes one byte; a zero-length buffer would make
                // Read return 0 at once and leave each file empty.
                Extract(open(), destDir, new byte[Math.Max(bufferSize, 1)]);
                progressOverall = 100;
                m_bUnZipCom = true;
            }
            catch (Exception e)
            {
                GameLogger.LogError("[MyZip] unzip failed: " + e.Message);
            }
        });
        worker.IsBackground = true;
        worker.Start();
    }

    private void Extract(Stream input, string destDir, byte[] buffer)
    {
        // For example, destDir "/data/pkg/" gives root "/data/pkg". Entry "../x" then resolves to
        // "/data/x", fails the prefix test below and throws, which ends the unzip and keeps the
        // files already written.
        string root = Path.GetFullPath(destDir).TrimEnd(Path.DirectorySeparatorChar);
        using (ZipFile zip = new ZipFile(input))
        {
            long total = 0, done = 0;
            foreach (ZipEntry entry in zip)
            {
                total += Math.Max(entry.Size, 0);
            }
            foreach (ZipEntry entry in zip)
            {
                string path = Path.GetFullPath(Path.Combine(root, entry.Name));
                if (!path.StartsWith(root + Path.DirectorySeparatorChar) && path != root)
                {
                    throw new IOException("entry outside the folder: " + entry.Name);
                }
                if (!entry.IsFile)
                {
                    Directory.CreateDirectory(path);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (Stream src = zip.GetInputStream(entry))
                using (FileStream dst = File.Create(path))
                {
                    int n;
                    while ((n = src.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        dst.Write(buffer, 0, n);
                        done += n;
                        // Progress is capped at 99, so only the worker's final step shows 100. For
                        // example, 250 of 1000 bytes gives 25.
                        progressOverall = total > 0 ? Math.Min(99f, done * 100f / total) : 0;
                    }
                }
            }
        }
    }
}
