// Stand-in for AT's series web service (SeriesWSService), which can't be reached from here.
// It checks the WS-Security header with the stand-in private key (ChaveCifraPrivadaStandIn.xml,
// the pair of the ChaveCifraPublicaAT2023.cer beside it) and keeps the series in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace ATSeriesWS
{
    public class SeriesWSStandIn
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Wss = "http://schemas.xmlsoap.org/ws/2002/12/secext";
        static readonly XNamespace At = "http://at.gov.pt/";

        static readonly string[] Campos = { "serie", "tipoSerie", "classeDoc", "tipoDoc", "numInicialSeq", "numFinalSeq",
            "dataInicioPrevUtiliz", "seqUltimoDocEmitido", "meioProcessamento", "numCertSWFatur", "codValidacaoSerie",
            "dataRegisto", "estado", "motivoEstado", "justificacao", "dataEstado", "nifComunicou" };
        static readonly string[] FiltrosIguais = { "serie", "tipoSerie", "classeDoc", "tipoDoc", "codValidacaoSerie", "estado", "meioProcessamento" };

        private readonly string utilizador;
        private readonly string senha;
        private readonly RSACryptoServiceProvider chavePrivada = new RSACryptoServiceProvider();
        private readonly List<Dictionary<string, string>> series = new List<Dictionary<string, string>>();
        private int ultimoCodigo;
        private HttpListener listener;

        public SeriesWSStandIn(string utilizador, string senha, string chavePrivadaXml) {
            this.utilizador = utilizador;
            this.senha = senha;
            chavePrivada.FromXmlString(chavePrivadaXml);
        }

        public void Iniciar(string url) {
            listener = new HttpListener();
            listener.Prefixes.Add(url.TrimEnd('/') + "/");
            listener.Start();
            new Thread(Ouvir) { IsBackground = true }.Start();
        }

        public void Parar() {
            listener.Close();
        }

        private void Ouvir() {
            while (listener.IsListening) {
                HttpListenerContext contexto;
                try {
                    contexto = listener.GetContext();
                } catch (Exception) {
                    return;
                }
                Atender(contexto);
            }
        }

        private void Atender(HttpListenerContext contexto) {
            XElement corpo;
            try {
                corpo = Processar(XDocument.Load(contexto.Request.InputStream));
            } catch (Exception e) {
                contexto.Response.StatusCode = 500;
                corpo = new XElement(Soap + "Fault",
                    new XElement("faultcode", "soap:Client"),
                    new XElement("faultstring", e.Message));
            }
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body", corpo));
            byte[] resposta = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            contexto.Response.ContentType = "text/xml; charset=utf-8";
            contexto.Response.ContentLength64 = resposta.Length;
            contexto.Response.OutputStream.Write(resposta, 0, resposta.Length);
            contexto.Response.Close();
        }

        private XElement Processar(XDocument pedido) {
            var token = pedido.Root.Element(Soap + "Header")?.Element(Wss + "Security")?.Element(Wss + "UsernameToken");
            if (token == null)
                throw new InvalidOperationException("Cabeçalho de segurança em falta.");
            string nif = Autenticar(token);

            var operacao = pedido.Root.Element(Soap + "Body").Elements().First();
            if (operacao.Name.Namespace != At)
                throw new InvalidOperationException("Operação desconhecida: " + operacao.Name);
            switch (operacao.Name.LocalName) {
                case "registarSerie": return Registar(nif, operacao);
                case "finalizarSerie": return MudarEstado(nif, operacao, "F", s => {
                    s["seqUltimoDocEmitido"] = (string)operacao.Element("seqUltimoDocEmitido");
                    s["justificacao"] = (string)operacao.Element("justificacao");
                });
                case "anularSerie": return MudarEstado(nif, operacao, "N", s => s["motivoEstado"] = (string)operacao.Element("motivo"));
                case "consultarSeries": return Consultar(nif, operacao);
            }
            throw new InvalidOperationException("Operação desconhecida: " + operacao.Name);
        }

        // Nonce: the AES key under RSA; Password: the password under AES; Digest: SHA-1(key + Created + password) under AES.
        private string Autenticar(XElement token) {
            byte[] chave = chavePrivada.Decrypt(Convert.FromBase64String((string)token.Element(Wss + "Nonce")), false);
            if (chave.Length != 16)
                throw new InvalidOperationException("Nonce inválido.");
            using (var aes = Aes.Create()) {
                aes.Key = chave;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                var elementoSenha = token.Element(Wss + "Password");
                string senhaRecebida = Encoding.UTF8.GetString(Decifrar(aes, (string)elementoSenha));
                byte[] digest = Decifrar(aes, (string)elementoSenha.Attribute("Digest"));
                byte[] esperado;
                using (var sha1 = SHA1.Create())
                    esperado = sha1.ComputeHash(chave.Concat(Encoding.UTF8.GetBytes((string)token.Element(Wss + "Created") + senhaRecebida)).ToArray());
                if (!digest.SequenceEqual(esperado))
                    throw new InvalidOperationException("Digest inválido.");
                string utilizadorRecebido = (string)token.Element(Wss + "Username");
                if (utilizadorRecebido != utilizador || senhaRecebida != senha)
                    throw new InvalidOperationException("Utilizador ou senha inválidos.");
                return utilizadorRecebido.Split('/')[0];
            }
        }

        private static byte[] Decifrar(SymmetricAlgorithm aes, string base64) {
            byte[] cifrado = Convert.FromBase64String(base64);
            using (var decifrador = aes.CreateDecryptor())
                return decifrador.TransformFinalBlock(cifrado, 0, cifrado.Length);
        }

        private XElement Registar(string nif, XElement pedido) {
            if (Procurar(nif, pedido, false) != null)
                return Resposta(pedido, null, "10", "A série já está registada para este tipo de documento.");
            var serie = new[] { "serie", "tipoSerie", "classeDoc", "tipoDoc", "numInicialSeq", "dataInicioPrevUtiliz", "numCertSWFatur", "meioProcessamento" }
                .ToDictionary(c => c, c => (string)pedido.Element(c));
            serie["codValidacaoSerie"] = "AT" + (++ultimoCodigo).ToString("D8");
            serie["dataRegisto"] = DateTime.Today.ToString("yyyy-MM-dd");
            serie["estado"] = "A";
            serie["nifComunicou"] = nif;
            series.Add(serie);
            return Resposta(pedido, new[] { serie }, "0", "Série registada com sucesso.");
        }

        private XElement MudarEstado(string nif, XElement pedido, string estado, Action<Dictionary<string, string>> registarMotivo) {
            var serie = Procurar(nif, pedido, true);
            if (serie == null)
                return Resposta(pedido, null, "20", "A série indicada não existe.");
            serie["estado"] = estado;
            registarMotivo(serie);
            serie["dataEstado"] = XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local);
            return Resposta(pedido, new[] { serie }, "0", "Operação efetuada com sucesso.");
        }

        private XElement Consultar(string nif, XElement pedido) {
            var encontradas = series.Where(s => s["nifComunicou"] == nif
                && FiltrosIguais.All(f => string.IsNullOrEmpty((string)pedido.Element(f)) || s[f] == (string)pedido.Element(f))
                && (pedido.Element("dataRegistoDe") == null || string.CompareOrdinal(s["dataRegisto"], (string)pedido.Element("dataRegistoDe")) >= 0)
                && (pedido.Element("dataRegistoAte") == null || string.CompareOrdinal(s["dataRegisto"], (string)pedido.Element("dataRegistoAte")) <= 0));
            return Resposta(pedido, encontradas, "0", "Consulta efetuada com sucesso.");
        }

        private Dictionary<string, string> Procurar(string nif, XElement pedido, bool comCodigo) {
            return series.FirstOrDefault(s => s["nifComunicou"] == nif && s["serie"] == (string)pedido.Element("serie")
                && s["classeDoc"] == (string)pedido.Element("classeDoc") && s["tipoDoc"] == (string)pedido.Element("tipoDoc")
                && (!comCodigo || s["codValidacaoSerie"] == (string)pedido.Element("codValidacaoSerie")));
        }

        private static XElement Resposta(XElement pedido, IEnumerable<Dictionary<string, string>> encontradas, string codigo, string mensagem) {
            string operacao = pedido.Name.LocalName;
            return new XElement(At + (operacao + "Response"),
                new XElement(operacao + "Resp",
                    (encontradas ?? Enumerable.Empty<Dictionary<string, string>>()).Select(s =>
                        new XElement("infoSerie", Campos.Where(c => s.ContainsKey(c) && s[c] != null).Select(c => new XElement(c, s[c])))),
                    new XElement("infoResultOper", new XElement("codResultOper", codigo), new XElement("msgResultOper", mensagem))));
        }
    }
}
