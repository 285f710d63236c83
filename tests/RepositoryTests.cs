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

    /// <summary>
    /// One test a job; one class, so that no two set DependencyResolver at once.
    /// </summary>
    public class RepositoryTests : ILogger
    {
        private readonly string file = Path.GetTempFileName();

        private readonly List<Exception> logged = new List<Exception>();

        private readonly Item milk = new Item { Name = "Milk" };

        private readonly Item bread = new Item { Name = "Bread" };

        public RepositoryTests()
        {
            using (var repository = this.Open())
            {
                repository.Save(this.milk);
                repository.Save(this.bread);
            }
        }

        void ILogger.Error(Exception exception)
        {
            this.logged.Add(exception);
        }

        private ItemRepository Open()
        {
            return new ItemRepository(this.file);
        }

        [Fact]
        public void SaveInsertsNewEntities()
        {
            using (var repository = this.Open())
            {
                Assert.Equal(new[] { "Milk", "Bread" }, repository.GetAll().Select(item => item.Name));
                Assert.Equal(2, repository.Count());
            }
        }

        [Fact]
        public void SaveWithIdUpdatesStoredRecord()
        {
            using (var repository = this.Open())
            {
                repository.Save(new Item { Id = this.milk.Id, Name = "Oats" });
            }

            using (var repository = this.Open())
            {
                Assert.Equal("Oats", repository.GetById(this.milk.Id).Name);
            }
        }

        [Fact]
        public void GetByIdAndGetFilteredById()
        {
            using (var repository = this.Open())
            {
                Assert.Equal("Bread", repository.GetById(this.bread.Id).Name);
                Assert.Equal("Bread", repository.GetFilteredById(item => item.Name == "Bread", this.bread.Id).Name);
                Assert.Null(repository.GetFilteredById(item => item.Name == "Milk", this.bread.Id));
                Assert.Equal("Bread", repository.GetFilteredById(null, this.bread.Id).Name);
            }
        }

        [Fact]
        public void DeleteRemovesEntity()
        {
            using (var repository = this.Open())
            {
                repository.Delete(repository.GetById(this.milk.Id));
                Assert.Equal(1, repository.Count());
            }
        }

        [Fact]
        public void FailedSaveLogsEachValidationErrorThenException()
        {
            DependencyResolver.SetResolver(type => type == typeof(ILogger) ? this : null, type => new object[0]);
            using (var repository = this.Open())
            {
                repository.EntitySet.Add(new Item());
                repository.EntitySet.Add(new Item { Name = string.Empty });
                Assert.Equal(-1, repository.RepositoryContext.SaveChanges());
            }

            Assert.Equal(3, this.logged.Count);
            Assert.All(this.logged.Take(2), error => Assert.Contains("Name", error.Message));
            Assert.IsType<DbEntityValidationException>(this.logged[2]);

            DependencyResolver.SetResolver(type => null, type => new object[0]);
            using (var repository = this.Open())
            {
                Assert.Throws<DataException>(() => repository.Save(new Item()));
                Assert.Throws<DataException>(() => repository.Delete(repository.GetById(this.milk.Id)));
            }
        }

        [Fact]
        public void DisposeDisposesContext()
        {
            var repository = this.Open();
            var context = (ItemContext)repository.Context;
            repository.Dispose();
            Assert.Throws<InvalidOperationException>(() => context.Items.Count());
        }
    }
}
