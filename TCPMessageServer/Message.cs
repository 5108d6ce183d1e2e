using System;
using System.Collections.Generic;
using System.IO;

namespace TCPMessageServer
{
    public enum MessageType
    {
        TestConnection,
        BroadcastMessage,
        ControlCommand,
        // The server asks for a login; the client answers with the user name as Title and the
        // password as Contents.
        Login,
        LoginSuccess,
        LoginFailed,
        // Contents is the ID that the server assigns after a login.
        ClientID,
        // Contents tells what failed on the server.
        Error,
        // Title is a file's name and Contents its size in bytes; its FileChunks follow.
        File,
        // Contents is the next part of the file's bytes, in Base64.
        FileChunk,
        // Title is the name of the file asked for and Contents the chunk size in bytes.
        FileRequest
    }

    public class Message
    {
        public string Title { get; set; }
        public string Contents { get; set; }
        public MessageType Type { get; set; }

        public Message(string title, string contents, MessageType type)
        {
            Title = title;
            Contents = contents;
            Type = type;
        }

        // All that crosses the wire is framed alike: the title and the contents as length-prefixed
        // UTF-8 strings, then the type. The frame is written in one piece.
        public void Write(Stream stream)
        {
            MemoryStream frame = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(frame);
            writer.Write(Title ?? "");
            writer.Write(Contents ?? "");
            writer.Write((int)Type);
            frame.WriteTo(stream);
        }

        public static Message Read(BinaryReader reader)
        {
            return new Message(reader.ReadString(), reader.ReadString(), (MessageType)reader.ReadInt32());
        }

        // A file as it crosses the wire: its bare name and size, then its bytes in chunks.
        public static IEnumerable<Message> FromFile(string path, int chunkSize)
        {
            string name = Path.GetFileName(path);
            using (FileStream file = File.OpenRead(path))
            {
                yield return new Message(name, file.Length.ToString(), MessageType.File);
                byte[] buffer = new byte[chunkSize];
                int count;
                while ((count = file.Read(buffer, 0, buffer.Length)) > 0)
                    yield return new Message(name, Convert.ToBase64String(buffer, 0, count), MessageType.FileChunk);
            }
        }
    }
}
