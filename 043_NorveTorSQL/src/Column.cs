namespace NorveTor.SQL
{
    /// <summary>
    /// A table column by name and SQL datatype, as WhereTerm and SQLWhereParser read it.
    /// </summary>
    public class Column
    {
        public Column(string name, Datatype datatype)
        {
            this.Name = name;
            this.Datatype = datatype;
        }

        public string Name { get; set; }

        public Datatype Datatype { get; set; }
    }
}
