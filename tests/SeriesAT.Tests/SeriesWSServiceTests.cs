using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Services.Protocols;
using ATSeriesWS;
using QuadeRa.AT.comunicarSeriesWS;
using SeriesAT;
using Xunit;

// Each test runs the library against its own stand-in of AT's series service.
public class SeriesWSServiceTests : IDisposable
{
    const string Url = "http://localhost:7011/seriesbo/SeriesWSService";
    readonly SeriesWSStandIn standIn = new SeriesWSStandIn("123456789/1", "segredo", File.ReadAllText("ChaveCifraPrivadaStandIn.xml"));

    public SeriesWSServiceTests() {
        standIn.Iniciar(Url);
    }

    public void Dispose() {
        standIn.Parar();
    }

    static SeriesWSService Cliente(string senha = "segredo") {
        return new SeriesWSService { Url = Url, SecurityToken = new UserSecurityV2().UtilizadorV2("123456789/1", senha) };
    }

    static seriesResp Registar(string serie, string tipoDoc = "FT") {
        return Cliente().registarSerie(serie, "N", tipoDoc, tipoDoc, "1", new DateTime(2027, 1, 1), "1234", "PI");
    }

    [Fact]
    public void HeaderWithTheRightPasswordIsAcceptedAndAWrongOneRefused() {
        Assert.Equal("0", Cliente().consultarSeries().infoResultOper.codResultOper);
        Assert.ThrowsAny<SoapException>(() => Cliente("errada").consultarSeries());
        // Headers built at once on several threads must each be accepted too.
        var clientes = new SeriesWSService[30];
        // Each token is built on its own thread at the same time as the others.
        Parallel.For(0, clientes.Length, i => clientes[i] = Cliente());
        Assert.All(clientes, c => Assert.Equal("0", c.consultarSeries().infoResultOper.codResultOper));
    }

    [Fact]
    public void RegistarSerieStoresItOnceAndRefusesItAgain() {
        var info = Registar("A2027").infoSerie;

        Assert.False(string.IsNullOrEmpty(info.codValidacaoSerie));
        Assert.Equal(new[] { "A2027", "N", "FT", "1", "PI", "1234", "A", "123456789" },
            new[] { info.serie, info.tipoSerie, info.tipoDoc, info.numInicialSeq, info.meioProcessamento, info.numCertSWFatur, info.estado, info.nifComunicou });
        Assert.Equal(new DateTime(2027, 1, 1), info.dataInicioPrevUtiliz);
        Assert.Equal(DateTime.Today, info.dataRegisto);
        var repetida = Registar("A2027");
        // A duplicate gets result code "10" and no infoSerie rather than a fault.
        Assert.NotEqual("0", repetida.infoResultOper.codResultOper);
        Assert.Null(repetida.infoSerie);
    }

    [Fact]
    public void FinalizarSerieFinishesAKnownSeriesAndRefusesAnUnknownOne() {
        string codigo = Registar("A2027").infoSerie.codValidacaoSerie;

        var info = Cliente().finalizarSerie("A2027", "FT", "FT", codigo, "42", "Fim do ano").infoSerie;
        Assert.Equal(new[] { "F", "42", "Fim do ano" }, new[] { info.estado, info.seqUltimoDocEmitido, info.justificacao });
        // "XPTO" does not match the stored code, so the lookup that requires the code finds
        // nothing and the answer is code "20".
        Assert.NotEqual("0", Cliente().finalizarSerie("A2027", "FT", "FT", "XPTO", "42", "Fim").infoResultOper.codResultOper);
    }

    [Fact]
    public void ConsultarSeriesReturnsOnlyTheMatchingSeriesOrAllWithoutFilters() {
        Registar("A2027");
        Registar("B2027", "NC");

        // The filters classeDoc "NC", state "A" and registration dates from today to today leave
        // only B2027, the one registered with "NC".
        var filtradas = Cliente().consultarSeries(null, null, "NC", null, null, DateTime.Today, true, DateTime.Today, true, "A", null).infoSerie;
        Assert.Equal(new[] { "B2027" }, filtradas.Select(s => s.serie));
        // A start date of tomorrow excludes both series registered today; the ?? accepts either a
        // null or an empty array for no result.
        Assert.Empty(Cliente().consultarSeries(null, null, null, null, null, DateTime.Today.AddDays(1), true, DateTime.MinValue, false, null, null).infoSerie ?? new seriesInfo[0]);
        Assert.Equal(new[] { "A2027", "B2027" }, Cliente().consultarSeries().infoSerie.Select(s => s.serie));
    }

    [Fact]
    public void AnularSerieAnnulsIt() {
        string codigo = Registar("A2027").infoSerie.codValidacaoSerie;

        var info = Cliente().anularSerie("A2027", "FT", "FT", codigo, "Registo por engano", true).infoSerie;
        Assert.Equal(new[] { "N", "Registo por engano" }, new[] { info.estado, info.motivoEstado });
    }

    [Fact]
    public void AsyncFormRaisesItsCompletedEventWithTheResult() {
        var cliente = Cliente();
        registarSerieCompletedEventArgs recebido = null;
        var concluido = new ManualResetEventSlim();
        // The handler signals the event so the test thread can wait up to 30 seconds for the
        // result.
        cliente.registarSerieCompleted += (sender, e) => { recebido = e; concluido.Set(); };

        cliente.registarSerieAsync("A2027", "N", "FT", "FT", "1", new DateTime(2027, 1, 1), "1234", "PI");

        Assert.True(concluido.Wait(TimeSpan.FromSeconds(30)));
        Assert.Equal("A2027", recebido.Result.infoSerie.serie);
    }
}
