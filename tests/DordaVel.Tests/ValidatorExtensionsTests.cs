/*
 * Pins down which addresses IsValidEmailAddress accepts, with each InlineData row run as its own
 * xUnit case.
 */
using DordaVel.utils;
using Xunit;

namespace DordaVel.Tests
{
    /// <summary>The sign-in and reset screens only call the backend for an address that passes.</summary>
    public class ValidatorExtensionsTests
    {
        [Theory]
        [InlineData("user@example.com")]
        [InlineData("first.last-name@mail.example.org")]
        [InlineData("user_1@example.info")]
        [InlineData("user@example.museum")]
        public void AcceptsAddresses(string email)
        {
            Assert.True(email.IsValidEmailAddress());
        }

        /// <summary>
        /// A plus sign in the local part is refused, as is a domain without a dot, so a check that
        /// allowed either would fail here.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("user@")]
        [InlineData("@example.com")]
        [InlineData("user@example")]
        [InlineData("user name@example.com")]
        [InlineData("user+tag@example.com")]
        public void RefusesAddresses(string email)
        {
            Assert.False(email.IsValidEmailAddress());
        }
    }
}
