/*
 * xUnit tests of ItemRepository on a temporary SQLite file. The constructor seeds Milk and Bread,
 * each test checks one operation, and Dispose closes the repository; the class also acts as the
 * logger so a test can inspect what failed saves report.
 */
namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity.Validation;
    using System.IO;
    using System.Linq;
    using System.Web.Mvc;
    using Core.Logging;
    using Example;
    using Xunit;

    public class RepositoryTests : ILogger, IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own empty file.
        /// </summary>
        private readonly string file = Path.GetTempFileName();

        private readonly List<Exception> logged = new List<Exception>();

        private readonly Item milk = new Item { Name = "Milk" };

        private readonly Item bread = new Item { Name = "Bread" };

        private readonly ItemRepository repository;

        public RepositoryTests()
        {
            this.repository = new ItemRepository(this.file);
            // Save fills in each seeded item's Id, which later tests use as keys.
            this.repository.Save(this.milk);
            this.repository.Save(this.bread);
        }

        public void Dispose()
        {
            this.repository.Dispose();
        }

        void ILogger.Error(Exception exception)
        {
            this.logged.Add(exception);
        }

        [Fact]
        public void SaveInsertsNewEntities()
        {
            Assert.Equal(new[] { "Milk", "Bread" }, this.repository.GetAll().Select(item => item.Name));
        }

        [Fact]
        public void SaveWithIdUpdatesStoredRecord()
        {
            // A fresh entity carrying Milk's Id replaces Milk's name rather than adding a row.
            this.repository.Save(new Item { Id = this.milk.Id, Name = "Oats" });
            // A second repository on the same file reads storage, not the first context's tracked
            // objects.
            using (var repository = new ItemRepository(this.file))
            {
                Assert.Equal("Oats", repository.GetById(this.milk.Id).Name);
            }
        }

        [Fact]
        public void GetByIdAndGetFilteredById()
        {
            Assert.Equal("Bread", this.repository.GetById(this.bread.Id).Name);
            Assert.Equal("Bread", this.repository.GetFilteredById(item => item.Name == "Bread", this.bread.Id).Name);
            Assert.Null(this.repository.GetFilteredById(item => item.Name == "Milk", this.bread.Id));
            // A null filter acts as a plain key lookup.
            Assert.Equal("Bread", this.repository.GetFilteredById(null, this.bread.Id).Name);
        }

        [Fact]
        public void DeleteRemovesEntity()
        {
            this.repository.Delete(this.milk);
            Assert.Equal(1, this.repository.Count());
        }

        [Fact]
        public void FailedSaveLogsEachValidationErrorThenException()
        {
            DependencyResolver.SetResolver(type => type == typeof(ILogger) ? this : null, type => new object[0]);
            using (var repository = new ItemRepository(this.file))
            {
                // The nameless item is still pending when Save validates, so two items fail: this
                // one with a null Name and the new one with an empty Name, which Required rejects.
                repository.EntitySet.Add(new Item());
                Assert.Throws<DataException>(() => repository.Save(new Item { Name = string.Empty }));
            }

            // Two validation messages naming Name, then the validation exception itself.
            Assert.Equal(3, this.logged.Count);
            Assert.All(this.logged.Take(2), error => Assert.Contains("Name", error.Message));
            Assert.IsType<DbEntityValidationException>(this.logged[2]);

            // With no logger resolved, Delete failing on the pending invalid item must still throw
            // DataException.
            DependencyResolver.SetResolver(type => null, type => new object[0]);
            using (var repository = new ItemRepository(this.file))
            {
                repository.EntitySet.Add(new Item());
                Assert.Throws<DataException>(() => repository.Delete(repository.GetById(this.milk.Id)));
            }
        }

        [Fact]
        public void DisposeDisposesContext()
        {
            var context = (ItemContext)this.repository.Context;
            this.repository.Dispose();
            // Disposing the repository disposed its context, so EF refuses the query.
            Assert.Throws<InvalidOperationException>(() => context.Items.Count());
        }
    }
}
