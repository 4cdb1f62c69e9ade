// Stand-in for NuGet's NtpClient package, which the registry here does not serve:
// only the members SeriesAT calls, doing a plain SNTP request over UDP port 123.
using System;
using System.Net;
using System.Net.Sockets;

namespace NtpClient
{
    public class NtpConnection
    {
        private readonly string host;

        public NtpConnection(string host) {
            this.host = host;
        }

        // Asks the server for its time; throws when it can't be reached or doesn't answer.
        public DateTime GetUtc() {
            var request = new byte[48];
            request[0] = 0x1B; // LI 0, version 3, mode 3 (client)

            using (var udp = new UdpClient()) {
                udp.Client.ReceiveTimeout = 3000;
                udp.Connect(host, 123);
                udp.Send(request, request.Length);
                var remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] reply = udp.Receive(ref remote);
                if (reply.Length < 48)
                    throw new InvalidOperationException("Short NTP reply from " + host);

                // Transmit timestamp: seconds and fraction since 1900-01-01, big-endian, at byte 40.
                ulong seconds = ((ulong)reply[40] << 24) | ((ulong)reply[41] << 16) | ((ulong)reply[42] << 8) | reply[43];
                ulong fraction = ((ulong)reply[44] << 24) | ((ulong)reply[45] << 16) | ((ulong)reply[46] << 8) | reply[47];
                double milliseconds = seconds * 1000.0 + fraction * 1000.0 / 4294967296.0;
                return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(milliseconds);
            }
        }
    }
}
