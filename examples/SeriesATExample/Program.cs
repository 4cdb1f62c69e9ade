/*
 * Command-line example that takes a user and password, gets a security token for them from
 * UserSecurityV2, and calls one of the four series operations of SeriesWSService chosen by the
 * third argument. All later arguments are passed by position. Every operation prints its result
 * through Mostrar, which shows the result code, the message and each public property of any
 * returned seriesInfo. The exit code is 0 on success and 1 for an unknown operation or a
 * SoapException; other exceptions are not caught.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using QuadeRa.AT.comunicarSeriesWS;
using SeriesAT;

// Uso: mono SeriesATExample.exe <utilizador> <senha> <operação> [argumentos]
//   registar  <serie> <tipoSerie> <classeDoc> <tipoDoc> <numInicialSeq> <dataInicioPrevUtiliz> <numCertSWFatur> <meioProcessamento>
//   finalizar <serie> <classeDoc> <tipoDoc> <codValidacaoSerie> <seqUltimoDocEmitido> <justificacao>
//   consultar [<serie> <tipoSerie> <classeDoc> <tipoDoc> <codValidacaoSerie> <dataRegistoDe> <dataRegistoAte> <estado> <meioProcessamento>]  ("-": sem filtro)
//   anular    <serie> <classeDoc> <tipoDoc> <codValidacaoSerie> <motivo> <declaracaoNaoEmissao>
public static class Program
{
    public static int Main(string[] args) {
        // UserSecurityV2 and ATEncryptor read ChaveCifraPublicaAT2023.cer from the working directory.
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        // Skip(3) drops user, password and operation, so a[0] is the first operation argument and
        // each "-" becomes null; for example {"u","p","anular","A1","-"} gives a = {"A1", null}.
        var a = args.Skip(3).Select(x => x == "-" ? null : x).ToArray();
        var servico = new SeriesWSService();
        // With fewer than three arguments an IndexOutOfRangeException is thrown here or at the
        // switch, and the catch below does not handle it.
        servico.SecurityToken = new UserSecurityV2().UtilizadorV2(args[0], args[1]);
        try {
            switch (args[2]) {
                case "registar":
                    // DateTime.Parse uses the current culture, and bad text throws a
                    // FormatException that is not caught.
                    Mostrar(servico.registarSerie(a[0], a[1], a[2], a[3], a[4], DateTime.Parse(a[5]), a[6], a[7]));
                    break;
                case "finalizar":
                    Mostrar(servico.finalizarSerie(a[0], a[1], a[2], a[3], a[4], a[5]));
                    break;
                case "anular":
                    // bool.Parse accepts only "true" or "false", ignoring case; anything else
                    // throws a FormatException.
                    Mostrar(servico.anularSerie(a[0], a[1], a[2], a[3], a[4], bool.Parse(a[5])));
                    break;
                case "consultar":
                    // With no filters the parameterless overload is used. Otherwise all nine
                    // positions must be present, using "-" to skip one, because a[0] to a[8] are
                    // indexed. Each date goes with a flag saying whether it was given; a skipped
                    // date is sent as DateTime.MinValue with the flag false.
                    var r = a.Length == 0 ? servico.consultarSeries()
                        : servico.consultarSeries(a[0], a[1], a[2], a[3], a[4], a[5] == null ? DateTime.MinValue : DateTime.Parse(a[5]), a[5] != null,
                            a[6] == null ? DateTime.MinValue : DateTime.Parse(a[6]), a[6] != null, a[7], a[8]);
                    Mostrar(r.infoResultOper, r.infoSerie);
                    break;
                default:
                    Console.Error.WriteLine("Operação desconhecida: " + args[2]);
                    return 1;
            }
        } catch (SoapException e) {
            // Only faults reported as SoapException become a message and exit code 1.
            Console.Error.WriteLine("Pedido recusado: " + e.Message);
            return 1;
        }
        return 0;
    }

    static void Mostrar(seriesResp r) {
        // A single infoSerie is wrapped in a one-element array; a null one stays null, so a
        // refused operation prints only the code and message.
        Mostrar(r.infoResultOper, r.infoSerie == null ? null : new[] { r.infoSerie });
    }

    static void Mostrar(operationResultInfo resultado, seriesInfo[] series) {
        Console.WriteLine("codResultOper: " + resultado.codResultOper);
        Console.WriteLine("msgResultOper: " + resultado.msgResultOper);
        // A null array is treated as empty.
        foreach (var s in series ?? new seriesInfo[0]) {
            Console.WriteLine("infoSerie:");
            // Properties print in the order GetProperties returns them, and a null value prints as
            // nothing after the colon.
            foreach (var p in typeof(seriesInfo).GetProperties())
                Console.WriteLine("  " + p.Name + ": " + p.GetValue(s));
        }
    }
}
