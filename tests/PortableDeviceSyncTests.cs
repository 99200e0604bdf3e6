/*
 * Tests Devices and PortableFileStream against a devices folder found through
 * DeviceManger.DevicesFolderVariable. Each subfolder is a device whose ID is its full path, and
 * file IDs are paths relative to it with '/' separators. Callback requests are turned into return
 * values by Await, which fails the test after 10 seconds without an answer. Synchronous copies and
 * stream reads throw Exception on failure, while callback requests still answer with a null ID,
 * empty text or an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Portable;
using PortableDeviceSync;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs Devices and PortableFileStream on the stand-ins: one device, "phone", a folder in a
    /// temporary devices folder, beside a folder that plays the PC.
    /// </summary>
    public class PortableDeviceSyncTests : IDisposable
    {
        /// <summary>
        /// A unique root for each test instance; it holds the devices folder and a folder standing
        /// for the PC.
        /// </summary>
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "portable-" + Guid.NewGuid().ToString("N"));
        private readonly string m_phone;
        private readonly string m_pc;

        public PortableDeviceSyncTests()
        {
            m_phone = Path.Combine(m_root, "devices", "phone");
            m_pc = Path.Combine(m_root, "pc");
            // Each test starts with one device, "phone", holding Music/a.txt with the text "song".
            Directory.CreateDirectory(Path.Combine(m_phone, "Music"));
            Directory.CreateDirectory(m_pc);
            File.WriteAllText(Path.Combine(m_phone, "Music", "a.txt"), "song");
            // Set before any Devices is created, so Init finds the folder.
            Environment.SetEnvironmentVariable(DeviceManger.DevicesFolderVariable, Path.Combine(m_root, "devices"));
        }

        public void Dispose()
        {
            Directory.Delete(m_root, true);
        }

        /// <summary>
        /// Init runs before any other call; it finds the devices and sets DeviceCount and DeviceID.
        /// </summary>
        private static Devices Connected()
        {
            var devices = new Devices();
            devices.Init();
            return devices;
        }

        /// <summary>
        /// TrySetResult keeps a second answer from throwing, so only the first one counts. The
        /// 10-second wait fails the test with "no answer" instead of hanging.
        /// </summary>
        private static T Await<T>(Action<Action<T>> request)
        {
            var answer = new TaskCompletionSource<T>();
            request(value => answer.TrySetResult(value));
            Assert.True(answer.Task.Wait(10000), "no answer");
            return answer.Task.Result;
        }

        [Fact]
        public void InitConnectsTheOneDeviceAndWithNoneLeavesTheIDEmpty()
        {
            var devices = Connected();
            Assert.Equal(1, devices.DeviceCount);
            // The device ID is the device folder's full path.
            Assert.Equal(m_phone, devices.DeviceID);

            // With the only device folder gone, a new Devices finds none: the count is 0 and
            // DeviceID is the empty string, not null.
            Directory.Delete(m_phone, true);
            var none = Connected();
            Assert.Equal(0, none.DeviceCount);
            Assert.Equal(string.Empty, none.DeviceID);
        }

        [Fact]
        public void GetAllFilesAndGetAllFoldersListWhatTheDeviceHolds()
        {
            Directory.CreateDirectory(Path.Combine(m_phone, "Music", "Old"));
            File.WriteAllText(Path.Combine(m_phone, "Music", "Old", "b.txt"), "b");
            File.WriteAllText(Path.Combine(m_phone, "c.txt"), "c");
            var devices = Connected();

            // Files are listed with relative '/' paths in this order, where "Music/Old/b.txt"
            // comes before "Music/a.txt". Folders are listed with the same paths, without files.
            Assert.Equal(new[] { "Music/Old/b.txt", "Music/a.txt", "c.txt" }, Await<List<string>>(devices.GetAllFiles));
            Assert.Equal(new[] { "Music", "Music/Old" }, Await<List<string>>(devices.GetAllFolders));
        }

        [Fact]
        public void GetFileInfoDeliversTheChunksInOrderAndTheByIDCallsGiveNameAndSize()
        {
            // 2,500,000 bytes are delivered in three callbacks, flagged false, false and true.
            var content = new byte[2500000];
            new Random(1).NextBytes(content);
            File.WriteAllBytes(Path.Combine(m_phone, "big.bin"), content);
            var devices = Connected();

            var flags = new List<bool>();
            var received = new MemoryStream();
            Await<bool>(done => devices.GetFileInfo("big.bin", (id, name, type, size, last, buffer) =>
            {
                flags.Add(last);
                // The last buffer can be longer than the bytes left, so only size minus what was
                // already received is written. Earlier chunks are written whole.
                received.Write(buffer, 0, last ? (int)(size - (ulong)received.Length) : buffer.Length);
                if (last)
                {
                    done(true);
                }
            }));
            Assert.Equal(new[] { false, false, true }, flags);
            Assert.Equal(content, received.ToArray());
            File.WriteAllBytes(Path.Combine(m_phone, "empty.bin"), new byte[0]);
            // An empty file still gets one callback, with size 0 and last true.
            Assert.Equal((0UL, true), Await<(ulong, bool)>(done => devices.GetFileInfo("empty.bin", (id, name, type, size, last, buffer) => done((size, last)))));

            // GetFileNameByID and GetFileInfoByID give the last path segment as the name, with
            // TaskType.Unspecified or the byte size.
            Func<string, (string, TaskType)> nameOf = id => Await<(string, TaskType)>(done => devices.GetFileNameByID(id, (n, t) => done((n, t))));
            Func<string, (string, long)> infoOf = id => Await<(string, long)>(done => devices.GetFileInfoByID(id, (n, s) => done((n, s))));
            Assert.Equal(("a.txt", TaskType.Unspecified), nameOf("Music/a.txt"));
            Assert.Equal(("big.bin", 2500000L), infoOf("big.bin"));
            // An unknown ID answers rather than throws, with an empty name and Unspecified, or an
            // empty name and size 0.
            Assert.Equal((string.Empty, TaskType.Unspecified), nameOf("none.bin"));
            Assert.Equal((string.Empty, 0L), infoOf("none.bin"));
        }

        [Fact]
        public void SendCopyToPhoneAndDeleteChangeTheFilesOnTheDevice()
        {
            var source = Path.Combine(m_pc, "歌.txt");
            File.WriteAllText(source, "lyrics");
            var devices = Connected();

            // SendFile answers with the new file's ID, the source path and true on success.
            var sent = Await<(string, string, bool)>(done =>
                devices.SendFile(source, "b.txt", "", TaskType.Unspecified, (id, src, ok) => done((id, src, ok))));
            Assert.Equal(("b.txt", source, true), sent);
            Assert.Equal("lyrics", File.ReadAllText(Path.Combine(m_phone, "b.txt")));

            string newID;
            // The new ID comes back through the out parameter as the folder plus name, and the
            // non-ASCII name is kept.
            devices.CopyFileToPhone(source, "歌.txt", "Music", TaskType.Unspecified, out newID);
            Assert.Equal("Music/歌.txt", newID);

            devices.DeleteFile("b.txt");
            // The file may still be present when DeleteFile returns, so the test polls for up to
            // 10 seconds.
            Assert.True(SpinWait.SpinUntil(() => !File.Exists(Path.Combine(m_phone, "b.txt")), 10000));
        }

        [Fact]
        public void PortableFileStreamReadsADeviceFileAtTheBuffersOffsetToItsEnd()
        {
            var content = new byte[100000];
            new Random(2).NextBytes(content);
            File.WriteAllBytes(Path.Combine(m_phone, "Music", "song.mp3"), content);
            var devices = Connected();

            var copy = new MemoryStream();
            var head = new byte[15];
            using (var stream = new PortableFileStream(devices.DeviceID, "Music/song.mp3"))
            {
                // Read fills head from offset 5 and returns 10. CopyTo then continues from byte
                // 10, so the copy equals the whole file.
                Assert.Equal(10, stream.Read(head, 5, 10));
                copy.Write(head, 5, 10);
                stream.CopyTo(copy);
            }
            Assert.Equal(content, copy.ToArray());
        }

        [Fact]
        public void CopyFileToPCNumbersPastEveryTakenName()
        {
            File.WriteAllText(Path.Combine(m_pc, "a.txt"), "pc");
            File.WriteAllText(Path.Combine(m_pc, "a(1).txt"), "pc");
            var devices = Connected();

            // a.txt and a(1).txt are both taken on the PC, so the copy lands at a(2).txt. A free
            // name is used as given.
            devices.CopyFileToPC("Music/a.txt", Path.Combine(m_pc, "a.txt"));
            Assert.Equal("song", File.ReadAllText(Path.Combine(m_pc, "a(2).txt")));
            devices.CopyFileToPC("Music/a.txt", Path.Combine(m_pc, "free.txt"));
            Assert.Equal("song", File.ReadAllText(Path.Combine(m_pc, "free.txt")));
        }

        [Fact]
        public void NativeTransfersThrowForAnUnknownFileOrATakenName()
        {
            var devices = Connected();

            // The thrown type is Exception itself, with a message starting "RecvFile failed.".
            var error = Assert.Throws<Exception>(() => devices.CopyFileToPC("none.txt", Path.Combine(m_pc, "none.txt")));
            Assert.StartsWith("RecvFile failed.", error.Message);

            File.WriteAllText(Path.Combine(m_pc, "a.txt"), "pc");
            string newID;
            // Music/a.txt already exists on the device, so copying under that name throws.
            Assert.Throws<Exception>(() =>
                devices.CopyFileToPhone(Path.Combine(m_pc, "a.txt"), "a.txt", "Music", TaskType.Unspecified, out newID));

            // Opening a stream on an unknown file does not throw; the first Read does.
            using (var stream = new PortableFileStream(devices.DeviceID, "none.txt"))
            {
                Assert.Throws<Exception>(() => stream.Read(new byte[10], 0, 10));
            }
        }

        [Fact]
        public void FailedRequestsStillAnswerWithNoIDOrAnEmptyList()
        {
            File.WriteAllText(Path.Combine(m_pc, "a.txt"), "pc");
            var devices = Connected();

            // Sending to a name already taken answers with a null ID and false, but still with the
            // source path.
            var sent = Await<(string, string, bool)>(done =>
                devices.SendFile(Path.Combine(m_pc, "a.txt"), "a.txt", "Music", TaskType.Unspecified, (id, src, ok) => done((id, src, ok))));
            Assert.Equal(((string)null, Path.Combine(m_pc, "a.txt"), false), sent);

            // With the device folder gone, GetAllFiles still calls back, with an empty list.
            Directory.Delete(m_phone, true);
            Assert.Empty(Await<List<string>>(devices.GetAllFiles));
        }
    }
}
