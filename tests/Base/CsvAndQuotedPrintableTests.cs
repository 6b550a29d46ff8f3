using System;
using System.Data;
using System.IO;
using System.Text;
using Dorverix.IO.Csv;
using Dorverix.Text;
using Xunit;

namespace CafeMessenger.Tests.Base
{
    public class CsvAndQuotedPrintableTests
    {
        [Fact]
        public void CsvReaderReadsQuotedFieldsOfTheContactExport()
        {
            // The layout the contact export writes: quoted header names and values, empty fields
            // unquoted, the system code page.
            string file = Path.Combine(Path.GetTempPath(), "contacts_" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(file,
                "\"호칭(영문)\",\"성\",\"회사\",\"메모\",\"근무처 전화\"\r\n" +
                ",\"홍길동\",\"Kim, Lee & Co\",\"say \"\"hi\"\"\r\nnext line\",\"02-123-4567\"\r\n" +
                "\r\n" +
                ",\"Park\"\r\n", Encoding.Default);
            try
            {
                CsvReader reader = new CsvReader(file);
                DataTable table = reader.ReadToEnd();
                reader.Close();

                Assert.Equal(new[] { "호칭(영문)", "성", "회사", "메모", "근무처 전화" }, new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName, table.Columns[2].ColumnName, table.Columns[3].ColumnName, table.Columns[4].ColumnName });
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal("홍길동", table.Rows[0]["성"]);
                Assert.Equal("Kim, Lee & Co", table.Rows[0]["회사"]);
                Assert.Equal("say \"hi\"\r\nnext line", table.Rows[0]["메모"]);
                Assert.Equal("02-123-4567", table.Rows[0]["근무처 전화"]);
                Assert.Equal("Park", table.Rows[1]["성"]);
                Assert.True(table.Rows[1].IsNull("회사"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void QuotedPrintableDecodesBytesAndSoftLineBreaksInTheCharSet()
        {
            Assert.Equal("김철수 memo line 2=", QuotedPrintableEncoding.Decode("=EA=B9=80=EC=B2=A0=EC=88=98 memo =\r\nline 2=3D", "UTF-8"));
            Assert.Equal("café a=b", QuotedPrintableEncoding.Decode("caf=E9 a=b", "ISO-8859-1"));
        }
    }
}
