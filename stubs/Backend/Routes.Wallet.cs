// Stand-in for the company's servers: the wallet-status paths, answered from seed.json's "wallet"
// (per client code: its NIT, credit limit and, per project code, invoices, amounts pending
// invoicing and advances), filtered by client and project; an empty project code is the whole
// company, the sum over its projects. The account statements (PDF and Excel) are built from the
// same data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.Json.Nodes;

namespace BackendStandIn
{
    internal sealed partial class Routes
    {
        /// <summary>
        /// Upper bounds (days overdue) of the aging buckets, as PurseResponseDTO names them.
        /// </summary>
        private static readonly (string Name, int From, int To)[] WalletAgeBuckets =
        {
            ("Age_1_15", 1, 15),
            ("Age_16_30", 16, 30),
            ("Age_31_60", 31, 60),
            ("Age_61_90", 61, 90),
            ("Age_91_120", 91, 120),
            ("Age_121_360", 121, 360),
            ("AgeMore360", 361, int.MaxValue)
        };

        partial void MapWallet()
        {
            Map("POST", "/col/concrete/general//api/FinancialInformation/Purse", WalletPurse);
            Map("POST", "/col/concrete/general//api/FinancialInformation/Advance", WalletAdvance);
            Map("GET", "/col/cement/general//api/financial/GenerateReport", WalletPdfReport);
            Map("GET", "/col/cement/general//api/financial/ExcelStatementAccounts", WalletExcelReport);
        }

        #region Paths

        /// <summary>
        /// POST FinancialInformation/Purse {ClientCode, WorkCode, Nit}: the balance of the client's
        /// project (all its projects when WorkCode is empty) by age, what is pending invoicing, the
        /// totals, and the client's available quota and credit. An unknown client or project has
        /// everything in zero. Amounts come as text ("$ 1.234.567").
        /// </summary>
        private object WalletPurse(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            var client = WalletClient(Text(Field(call.Body, "ClientCode")));
            var projects = WalletProjects(client, Text(Field(call.Body, "WorkCode"))).ToList();
            var invoices = projects.SelectMany(WalletInvoices).ToList();

            var purse = new JsonObject
            {
                ["AgeCurrent"] = WalletMoney(invoices.Where(invoice => WalletDaysOverdue(invoice) <= 0).Sum(WalletBalance))
            };
            foreach (var bucket in WalletAgeBuckets)
            {
                purse[bucket.Name] = WalletMoney(invoices.Where(invoice => WalletDaysOverdue(invoice) >= bucket.From && WalletDaysOverdue(invoice) <= bucket.To).Sum(WalletBalance));
            }
            purse["PendingOrders"] = WalletMoney(projects.Sum(project => WalletAmount(project["PendingOrders"])));
            purse["DispatchedUnbilled"] = WalletMoney(projects.Sum(project => WalletAmount(project["DispatchedUnbilled"])));
            purse["ProgrammedNotInvoiced"] = WalletMoney(projects.Sum(project => WalletAmount(project["ProgrammedNotInvoiced"])));
            purse["PurseTotal"] = WalletMoney(invoices.Sum(WalletBalance));
            purse["PastDuePortfolio"] = WalletMoney(invoices.Where(invoice => WalletDaysOverdue(invoice) > 0).Sum(WalletBalance));
            var quota = WalletAvailableQuota(client);
            purse["AvailableQuota"] = WalletMoney(quota);
            purse["CreditAvailable"] = WalletMoney(quota + WalletProjects(client, null).SelectMany(WalletAdvances).Sum(WalletBalance));
            return purse;
        }

        /// <summary>
        /// POST FinancialInformation/Advance {ClientCode, WorkCode}: the advances of the client's
        /// project (all its projects when WorkCode is empty), newest first, with their amount and
        /// the balance still to apply.
        /// </summary>
        private object WalletAdvance(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            var client = WalletClient(Text(Field(call.Body, "ClientCode")));
            var advances = WalletProjects(client, Text(Field(call.Body, "WorkCode")))
                .SelectMany(WalletAdvances)
                .OrderByDescending(WalletAdvanceDate);
            return ToJsonArray(advances.Select(advance => (JsonNode)new JsonObject
            {
                ["DateAdvance"] = WalletDate(WalletAdvanceDate(advance)),
                ["DocumentNumber"] = Text(advance["DocumentNumber"]),
                ["AdvancePaymen"] = WalletMoney(WalletAmount(advance["Amount"])),
                ["Balance"] = WalletMoney(WalletBalance(advance))
            }));
        }

        /// <summary>
        /// GET financial/GenerateReport?clientCode=: the client's account statement as a one-page
        /// PDF (EstadoCuenta_{code}.pdf).
        /// </summary>
        private object WalletPdfReport(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            var code = call.Query("clientCode")?.Trim() ?? string.Empty;
            return new FileAnswer($"EstadoCuenta_{WalletFileCode(code)}.pdf", "application/pdf", WalletPdf(WalletStatementLines(code)));
        }

        /// <summary>
        /// GET financial/ExcelStatementAccounts?clientCode=: the client's account statement as an
        /// Excel 2003 XML workbook (EstadoCuenta_{code}.xls), one row per invoice and advance.
        /// </summary>
        private object WalletExcelReport(Call call)
        {
            if (SignedInUser(call) == null)
            {
                return Refused();
            }
            var code = call.Query("clientCode")?.Trim() ?? string.Empty;
            return new FileAnswer($"EstadoCuenta_{WalletFileCode(code)}.xls", "application/vnd.ms-excel", WalletWorkbook(code));
        }

        #endregion

        #region Wallet data

        /// <summary>
        /// The wallet client with that client code; null when there is none.
        /// </summary>
        private JsonObject WalletClient(string clientCode)
        {
            var code = clientCode?.Trim();
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }
            return ((_state.Seed["wallet"]?["clients"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>()
                .FirstOrDefault(client => string.Equals(Text(client["ClientCode"])?.Trim(), code, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The client's project with that code, or all its projects when the code is empty.
        /// </summary>
        private static IEnumerable<JsonObject> WalletProjects(JsonObject client, string workCode)
        {
            var projects = ((client?["projects"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>();
            var code = workCode?.Trim();
            return string.IsNullOrEmpty(code)
                ? projects
                : projects.Where(project => string.Equals(Text(project["WorkCode"])?.Trim(), code, StringComparison.OrdinalIgnoreCase));
        }

        private static IEnumerable<JsonObject> WalletInvoices(JsonObject project)
        {
            return ((project["invoices"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>();
        }

        private static IEnumerable<JsonObject> WalletAdvances(JsonObject project)
        {
            return ((project["advances"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>();
        }

        /// <summary>
        /// Days past the due date (zero or less: not due yet); the seed keeps it relative to today
        /// so the buckets do not age.
        /// </summary>
        private static int WalletDaysOverdue(JsonObject invoice)
        {
            return Number(invoice["DaysOverdue"]) ?? 0;
        }

        private static DateTime WalletDueDate(JsonObject invoice)
        {
            return DateTime.Today.AddDays(-WalletDaysOverdue(invoice));
        }

        /// <summary>
        /// Invoices fall due 30 days after they are issued.
        /// </summary>
        private static DateTime WalletIssueDate(JsonObject invoice)
        {
            return WalletDueDate(invoice).AddDays(-30);
        }

        private static DateTime WalletAdvanceDate(JsonObject advance)
        {
            return DateTime.TryParseExact(Text(advance["Date"]), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : DateTime.Today;
        }

        private static decimal WalletBalance(JsonObject item)
        {
            return WalletAmount(item["Balance"]);
        }

        /// <summary>
        /// The credit limit less what the client owes and has ordered (never below zero).
        /// </summary>
        private static decimal WalletAvailableQuota(JsonObject client)
        {
            var projects = WalletProjects(client, null).ToList();
            var used = projects.SelectMany(WalletInvoices).Sum(WalletBalance)
                + projects.Sum(project => WalletAmount(project["PendingOrders"]) + WalletAmount(project["DispatchedUnbilled"]) + WalletAmount(project["ProgrammedNotInvoiced"]));
            return Math.Max(0, WalletAmount(client?["CreditLimit"]) - used);
        }

        /// <summary>
        /// The project's name as the jobs service gives it (seed "projects", the account with
        /// that ChildCode), else its code.
        /// </summary>
        private string WalletProjectName(string workCode)
        {
            var account = WalletFind(_state.Seed["projects"], node => node is JsonObject obj && string.Equals(Text(obj["ChildCode"])?.Trim(), workCode, StringComparison.OrdinalIgnoreCase));
            return Text(account?["WorkName"])?.Trim() ?? workCode;
        }

        private string WalletCompanyName(string nit)
        {
            return ((_state.Seed["companies"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>()
                .Where(company => Text(company["Nit"]) == nit)
                .Select(company => Text(company["CompanyName"]))
                .FirstOrDefault();
        }

        /// <summary>
        /// The first object under <paramref name="node"/> (itself included) that matches.
        /// </summary>
        private static JsonObject WalletFind(JsonNode node, Func<JsonNode, bool> match)
        {
            switch (node)
            {
                case JsonObject obj:
                    return match(obj) ? obj : obj.Select(pair => WalletFind(pair.Value, match)).FirstOrDefault(found => found != null);
                case JsonArray array:
                    return array.Select(item => WalletFind(item, match)).FirstOrDefault(found => found != null);
                default:
                    return null;
            }
        }

        private static decimal WalletAmount(JsonNode node)
        {
            if (node is not JsonValue value)
            {
                return 0;
            }
            if (value.TryGetValue<decimal>(out var amount))
            {
                return amount;
            }
            return value.TryGetValue<string>(out var text) && decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out amount) ? amount : 0;
        }

        /// <summary>
        /// Pesos as the service writes them: "$ 1.234.567".
        /// </summary>
        private static string WalletMoney(decimal amount)
        {
            return "$ " + Math.Round(amount).ToString("#,0", CultureInfo.InvariantCulture).Replace(",", ".");
        }

        private static string WalletDate(DateTime date)
        {
            return date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The client code as it may go in a file name (letters, digits, '-' and '_').
        /// </summary>
        private static string WalletFileCode(string code)
        {
            var safe = new string(code.Where(c => char.IsLetterOrDigit(c) || c == '-' || c == '_').ToArray());
            return safe.Length == 0 ? "cliente" : safe;
        }

        #endregion

        #region Account statement

        /// <summary>
        /// The statement as text lines: the client, then per project its invoices, advances and
        /// balance, then the client's totals.
        /// </summary>
        private List<string> WalletStatementLines(string clientCode)
        {
            var client = WalletClient(clientCode);
            var nit = Text(client?["Nit"]);
            var lines = new List<string>
            {
                "ESTADO DE CUENTA",
                $"Cliente: {WalletCompanyName(nit) ?? "(sin nombre)"}",
                $"NIT: {nit ?? "-"}    Código de cliente: {clientCode}",
                $"Fecha de corte: {WalletDate(DateTime.Today)}",
                string.Empty
            };
            var projects = WalletProjects(client, null).ToList();
            if (projects.Count == 0)
            {
                lines.Add("El cliente no tiene movimientos de cartera.");
            }
            foreach (var project in projects)
            {
                var code = Text(project["WorkCode"]);
                lines.Add($"Proyecto: {WalletProjectName(code)} ({code})");
                foreach (var invoice in WalletInvoices(project))
                {
                    var days = WalletDaysOverdue(invoice);
                    lines.Add($"  Factura {Text(invoice["Number"])}  emitida {WalletDate(WalletIssueDate(invoice))}  vence {WalletDate(WalletDueDate(invoice))}"
                        + $"  saldo {WalletMoney(WalletBalance(invoice))}  {(days > 0 ? $"vencida {days} días" : "al día")}");
                }
                foreach (var advance in WalletAdvances(project))
                {
                    lines.Add($"  Anticipo {Text(advance["DocumentNumber"])}  {WalletDate(WalletAdvanceDate(advance))}"
                        + $"  valor {WalletMoney(WalletAmount(advance["Amount"]))}  saldo {WalletMoney(WalletBalance(advance))}");
                }
                lines.Add($"  Saldo del proyecto: {WalletMoney(WalletInvoices(project).Sum(WalletBalance))}");
                lines.Add(string.Empty);
            }
            var invoices = projects.SelectMany(WalletInvoices).ToList();
            lines.Add($"Total cartera: {WalletMoney(invoices.Sum(WalletBalance))}");
            lines.Add($"Cartera vencida: {WalletMoney(invoices.Where(invoice => WalletDaysOverdue(invoice) > 0).Sum(WalletBalance))}");
            lines.Add($"Anticipos por aplicar: {WalletMoney(projects.SelectMany(WalletAdvances).Sum(WalletBalance))}");
            lines.Add($"Cupo disponible: {WalletMoney(WalletAvailableQuota(client))}");
            return lines;
        }

        /// <summary>
        /// A one-page PDF with the lines in Helvetica (WinAnsi), smaller when there are many.
        /// </summary>
        private static byte[] WalletPdf(IReadOnlyList<string> lines)
        {
            var size = Math.Max(5.0, Math.Min(10.0, 700.0 / (Math.Max(lines.Count, 1) * 1.4)));
            var content = new StringBuilder();
            content.Append("BT\n/F1 ").Append(size.ToString("0.##", CultureInfo.InvariantCulture)).Append(" Tf\n");
            content.Append((size * 1.4).ToString("0.##", CultureInfo.InvariantCulture)).Append(" TL\n50 750 Td\n");
            foreach (var line in lines)
            {
                content.Append('(').Append(WalletPdfText(line)).Append(") Tj T*\n");
            }
            content.Append("ET\n");

            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                $"<< /Length {content.Length} >>\nstream\n{content}endstream"
            };
            // Latin-1 throughout: one character is one byte, so string offsets are byte offsets.
            var pdf = new StringBuilder("%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.Latin1.GetBytes(pdf.ToString());
        }

        /// <summary>
        /// A PDF string's text: backslash and parentheses escaped, characters outside Latin-1 as '?'.
        /// </summary>
        private static string WalletPdfText(string text)
        {
            var escaped = new StringBuilder();
            foreach (var c in text)
            {
                if (c == '\\' || c == '(' || c == ')')
                {
                    escaped.Append('\\').Append(c);
                }
                else
                {
                    escaped.Append(c > '\u00ff' ? '?' : c);
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// The statement as an Excel 2003 XML workbook: a header with the client, then one row per
        /// invoice and advance (project, type, document, dates, amount, balance, days overdue).
        /// </summary>
        private byte[] WalletWorkbook(string clientCode)
        {
            var client = WalletClient(clientCode);
            var nit = Text(client?["Nit"]);
            var rows = new List<IEnumerable<object>>
            {
                new object[] { "ESTADO DE CUENTA" },
                new object[] { "Cliente", WalletCompanyName(nit) ?? string.Empty },
                new object[] { "NIT", nit ?? string.Empty },
                new object[] { "Código de cliente", clientCode },
                new object[] { "Fecha de corte", WalletDate(DateTime.Today) },
                new object[0],
                new object[] { "Proyecto", "Código de proyecto", "Tipo", "Documento", "Fecha", "Vencimiento", "Valor", "Saldo", "Días vencida" }
            };
            foreach (var project in WalletProjects(client, null))
            {
                var code = Text(project["WorkCode"]);
                var name = WalletProjectName(code);
                foreach (var invoice in WalletInvoices(project))
                {
                    rows.Add(new object[]
                    {
                        name, code, "Factura", Text(invoice["Number"]), WalletDate(WalletIssueDate(invoice)), WalletDate(WalletDueDate(invoice)),
                        WalletAmount(invoice["Amount"]), WalletBalance(invoice), Math.Max(0, WalletDaysOverdue(invoice))
                    });
                }
                foreach (var advance in WalletAdvances(project))
                {
                    rows.Add(new object[]
                    {
                        name, code, "Anticipo", Text(advance["DocumentNumber"]), WalletDate(WalletAdvanceDate(advance)), string.Empty,
                        WalletAmount(advance["Amount"]), WalletBalance(advance), string.Empty
                    });
                }
            }

            var xml = new StringBuilder();
            xml.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n");
            xml.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n");
            xml.Append(" <Worksheet ss:Name=\"Estado de cuenta\">\n  <Table>\n");
            foreach (var row in rows)
            {
                xml.Append("   <Row>");
                foreach (var cell in row)
                {
                    var number = cell is decimal || cell is int;
                    var text = number ? Convert.ToString(cell, CultureInfo.InvariantCulture) : SecurityElement.Escape(cell?.ToString() ?? string.Empty);
                    xml.Append("<Cell><Data ss:Type=\"").Append(number ? "Number" : "String").Append("\">").Append(text).Append("</Data></Cell>");
                }
                xml.Append("</Row>\n");
            }
            xml.Append("  </Table>\n </Worksheet>\n</Workbook>\n");
            return new UTF8Encoding(false).GetBytes(xml.ToString());
        }

        #endregion
    }
}
