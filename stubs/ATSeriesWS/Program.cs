// Stand-in for AT's series web service, started as: mono ATSeriesWS.exe <user> <password> [url]
using System;
using System.IO;
using System.Threading;

namespace ATSeriesWS
{
    public static class Program
    {
        public static int Main(string[] args) {
            if (args.Length < 2) {
                Console.Error.WriteLine("Uso: mono ATSeriesWS.exe <utilizador> <senha> [url]");
                return 1;
            }
            string url = args.Length > 2 ? args[2] : "http://localhost:7001/seriesbo/SeriesWSService";
            string chave = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ChaveCifraPrivadaStandIn.xml"));

            new SeriesWSStandIn(args[0], args[1], chave).Iniciar(url);
            Console.WriteLine("Stand-in do serviço de séries da AT a ouvir em " + url);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
