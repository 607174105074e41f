// Stand-in for Oracle's MySql.Data.EntityFramework (the EF6 provider for MySQL), which no registry reachable here serves.
// It knows only the store types and the command trees of this project's queries and SaveChanges; MySql.Data runs the SQL.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;

namespace MySql.Data.MySqlClient
{
    public sealed class MySqlProviderServices : DbProviderServices
    {
        public static readonly MySqlProviderServices Instance = new MySqlProviderServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // The token is fixed whatever the connection, where MySql.Data.EntityFramework derives
            // it from the connected server's version.
            return "5.7";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new MySqlProviderManifest();
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            MySqlCommand command = new MySqlCommand();
            command.CommandText = new MySqlSqlGenerator(command).Generate(commandTree);
            return CreateCommandDefinition(command);
        }
    }

    internal sealed class MySqlProviderManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// Only these four store types are declared, where the real provider's manifest describes
        /// MySQL's full set of column types.
        /// </summary>
        private const string Manifest =
            "<ProviderManifest Namespace='MySql' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'><Types>" +
            "<Type Name='bigint' PrimitiveTypeKind='Int64' />" +
            "<Type Name='tinyint' PrimitiveTypeKind='SByte' />" +
            "<Type Name='utinyint' PrimitiveTypeKind='Byte' />" +
            "<Type Name='varchar' PrimitiveTypeKind='String'><FacetDescriptions>" +
            "<MaxLength Minimum='1' Maximum='65535' DefaultValue='255' Constant='false' />" +
            "<Unicode DefaultValue='true' Constant='true' /><FixedLength DefaultValue='false' Constant='true' />" +
            "</FacetDescriptions></Type></Types></ProviderManifest>";

        public MySqlProviderManifest()
            : base(XmlReader.Create(new StringReader(Manifest)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            PrimitiveType edmType = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            Facet maxLength;
            if (edmType.PrimitiveTypeKind != PrimitiveTypeKind.String)
                return TypeUsage.CreateDefaultTypeUsage(edmType);
            if (storeType.Facets.TryGetValue("MaxLength", false, out maxLength) && maxLength.Value is int)
                return TypeUsage.CreateStringTypeUsage(edmType, true, false, (int)maxLength.Value);
            return TypeUsage.CreateStringTypeUsage(edmType, true, false);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            // Every EDM type throws here, where the real manifest maps each EDM primitive type to
            // a MySQL column type.
            throw new NotSupportedException(edmType.EdmType.Name);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Every information request throws, where the real manifest answers the store schema
            // definition and mapping it is asked for.
            throw new NotSupportedException(informationType);
        }
    }

    internal sealed class MySqlSqlGenerator
    {
        private static readonly Dictionary<DbExpressionKind, string> Comparisons = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, " = " }, { DbExpressionKind.NotEquals, " <> " },
            { DbExpressionKind.LessThan, " < " }, { DbExpressionKind.LessThanOrEquals, " <= " },
            { DbExpressionKind.GreaterThan, " > " }, { DbExpressionKind.GreaterThanOrEquals, " >= " }
        };

        private readonly MySqlCommand _command;

        public MySqlSqlGenerator(MySqlCommand command)
        {
            _command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            foreach (KeyValuePair<string, TypeUsage> parameter in tree.Parameters)
                _command.Parameters.Add(new MySqlParameter { ParameterName = parameter.Key });

            if (tree is DbQueryCommandTree query)
                return Sql(query.Query);
            if (tree is DbInsertCommandTree insert)
            {
                IEnumerable<DbSetClause> clauses = insert.SetClauses.Cast<DbSetClause>();
                string sql = "INSERT INTO " + Table(insert.Target.Expression)
                    + " (" + string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name)))
                    + ") VALUES (" + string.Join(", ", clauses.Select(c => Sql(c.Value))) + ")";
                if (insert.Returning == null)
                    return sql;
                string key = ((DbScanExpression)insert.Target.Expression).Target.ElementType.KeyMembers[0].Name;
                return sql + "; SELECT " + Columns(insert.Returning) + " FROM " + Source(insert.Target)
                    + " WHERE " + Quote(insert.Target.VariableName) + "." + Quote(key) + " = LAST_INSERT_ID()";
            }
            if (tree is DbUpdateCommandTree update)
                return "UPDATE " + Source(update.Target) + " SET "
                    + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Sql(c.Property) + " = " + Sql(c.Value)))
                    + " WHERE " + Sql(update.Predicate);
            if (tree is DbDeleteCommandTree delete)
                return "DELETE " + Quote(delete.Target.VariableName) + " FROM " + Source(delete.Target) + " WHERE " + Sql(delete.Predicate);
            throw new NotSupportedException(tree.CommandTreeKind.ToString());
        }

        private string Sql(DbExpression expression)
        {
            switch (expression)
            {
                case DbScanExpression scan:
                    return "SELECT * FROM " + Table(scan);
                case DbFilterExpression filter:
                    return "SELECT * FROM " + Source(filter.Input) + " WHERE " + Sql(filter.Predicate);
                case DbProjectExpression project:
                    return "SELECT " + Columns(project.Projection) + " FROM " + Source(project.Input);
                case DbLimitExpression limit:
                    return Sql(limit.Argument) + " LIMIT " + Sql(limit.Limit);
                case DbPropertyExpression property:
                    return Sql(property.Instance) + "." + Quote(property.Property.Name);
                case DbVariableReferenceExpression variable:
                    return Quote(variable.VariableName);
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbConstantExpression constant:
                    string name = "c" + _command.Parameters.Count;
                    _command.Parameters.AddWithValue(name, constant.Value);
                    return "@" + name;
                case DbNullExpression _:
                    return "NULL";
                case DbComparisonExpression comparison:
                    return "(" + Sql(comparison.Left) + Comparisons[comparison.ExpressionKind] + Sql(comparison.Right) + ")";
                case DbAndExpression and:
                    return "(" + Sql(and.Left) + " AND " + Sql(and.Right) + ")";
                case DbOrExpression or:
                    return "(" + Sql(or.Left) + " OR " + Sql(or.Right) + ")";
                case DbNotExpression not:
                    return "(NOT " + Sql(not.Argument) + ")";
                case DbCastExpression cast when cast.ResultType.EdmType.Name.StartsWith("Int"):
                    return "CAST(" + Sql(cast.Argument) + " AS SIGNED)";
                case DbIsNullExpression isNull:
                    return "(" + Sql(isNull.Argument) + " IS NULL)";
                default:
                    // Any expression kind not listed throws, where the real provider's SQL
                    // generator translates far more, such as joins, sorting and functions.
                    throw new NotSupportedException(expression.ExpressionKind.ToString());
            }
        }

        private string Columns(DbExpression projection)
        {
            DbNewInstanceExpression row = (DbNewInstanceExpression)projection;
            ReadOnlyMetadataCollection<EdmProperty> names = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", row.Arguments.Select((a, i) => Sql(a) + " AS " + Quote(names[i].Name)));
        }

        private string Source(DbExpressionBinding binding)
        {
            string input = binding.Expression is DbScanExpression ? Table(binding.Expression) : "(" + Sql(binding.Expression) + ")";
            return input + " AS " + Quote(binding.VariableName);
        }

        private static string Table(DbExpression scan)
        {
            EntitySetBase set = ((DbScanExpression)scan).Target;
            return Quote(set.Table ?? set.Name);
        }

        private static string Quote(string name)
        {
            return "`" + name + "`";
        }
    }
}
