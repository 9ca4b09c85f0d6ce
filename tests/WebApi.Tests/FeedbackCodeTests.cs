/*
 * Checks that indexing a FeedbackCode with arguments yields text that starts with its number and a
 * colon. It also checks that GetCodesFromString and GetCodesFromException recover known codes from
 * such text.
 */
using System;
using System.Linq;
using NorveTor.SharedBetweenClientAndServer_v1;
using Xunit;

namespace WebApi.Tests
{
    /// <summary>
    /// The numbered messages the API answers with, and how a client reads the numbers back.
    /// </summary>
    public class FeedbackCodeTests
    {
        [Fact]
        public void CodeReadsAsNumberAndFilledText()
        {
            // The indexer fills the message with its arguments, and the field name appears in
            // curly quotes.
            string text = FeedbackCode.InvalidDate[new DateTime(1700, 1, 2), "date", new DateTime(1900, 1, 1), new DateTime(2100, 1, 1)];

            Assert.StartsWith("1201: ", text);
            Assert.Contains("“date”", text);
            Assert.Contains(new DateTime(1700, 1, 2).ToString(), text);
            Assert.Equal(2001, FeedbackCode.ItemNotFound[5].Number);
        }

        [Fact]
        public void NumbersAreReadBackFromLinesOnly()
        {
            // Only lines that begin with a known number count: 7777 is unknown and 2004 sits
            // mid-line, so neither is returned. Lines ending in \r\n must split as well as those
            // ending in \n.
            string text = FeedbackCode.ItemNotFound[5] + "\n" + FeedbackCode.MissingParameter["email"] + "\r\nnot a code\n7777: unknown\nsee 2004: inside a line";

            var codes = FeedbackCode.GetCodesFromString(text).ToList();

            // The codes come back in the order of their lines.
            Assert.Equal(new[] { 2001, 1205 }, codes.Select(c => c.Number).ToArray());
            Assert.Equal("ItemNotFound", codes[0].Name);
            Assert.Equal(FeedbackCode.MissingParameter["email"].Message, codes[1].Message);
        }

        [Fact]
        public void CodesComeFromEveryInnerException()
        {
            // One code sits directly in an inner exception of the aggregate, and the other sits
            // one InnerException deeper; the "outer" message holds none.
            var exception = new AggregateException(new InvalidOperationException(FeedbackCode.ForbiddenTestAPI),
                                                   new Exception("outer", new Exception(FeedbackCode.DatabaseMaintenanceInProgress["Acme", "a while"])));

            var numbers = FeedbackCode.GetCodesFromException(exception).Select(c => c.Number).ToArray();

            Assert.Equal(new[] { 2011, 2013 }, numbers);
        }
    }
}
