/*
 * Lists the orders attached to one field report. GetManyAsync checks the identity, binds it and
 * the report id as SQL parameters, and passes the statement, paging values, sort field and a row
 * mapper to the inherited GetManyAsync. ConstructorOrder turns each row into an Order by looking
 * up column ordinals through the SELECT aliases. The static orderByColumns array names the columns
 * offered for sorting and also feeds the cached display string.
 */
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Exceptions;
using NorveTor.WebApi.Core.Helpers;
using NorveTor.WebApi.Core.Interfaces;

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
    public class OrderRepository : RepositoryBase<Order>, IOrderRepository
    {
        public OrderRepository(IConfiguration configuration)
        : base(configuration)
        {

        }


        /// <summary>
        /// These are five sortable names, and each matches a SELECT alias. RecordNumber is selected
        /// but is not listed here. This array must stay above orderByColumnsDisplay, because static
        /// initializers run in textual order.
        /// </summary>
        private static readonly string[] orderByColumns = new string[]
            {
                "OrderNumber",
                "Description",
                "OrderType",
                "UserDefined",
                "Notes"             
            };

        public override string[] OrderByColumnNames
        {
            get
            {
                return orderByColumns;
            }
        }

        private static readonly string orderByColumnsDisplay = StringLists.CreateCommaSeparatedList(orderByColumns, true, true, "or");

        public override string OrderByColumnNamesDisplay
        {
            get
            {
                return orderByColumnsDisplay;
            }
        }

        /// <summary>
        /// skip and take are unsigned, so negative paging values cannot be passed. sortfield and
        /// ascending are forwarded unchanged to the base query.
        /// </summary>
        public Task<IEnumerable<Order>> GetManyAsync(string companyName,
                                                         string identity,
                                                         Guid correlationId,
                                                         ulong skip,
                                                         ulong take,
                                                         string sortfield,
                                                         bool ascending,
                                                         ulong fieldReportId,
                                                         CancellationToken cancellationtoken = default(CancellationToken))
        {
            MissingParameterException.Check(nameof(identity), identity);

            CommandParameters parameters = new CommandParameters();

            parameters.SetParameter(nameof(identity), identity);
            parameters.SetParameter(nameof(fieldReportId), fieldReportId);
            
            // After switching to the user that [WebAPI].[RemoteUser] returns for @identity, the
            // query matches fdrpor rows on recnum. For example, with fieldReportId = 42, every
            // order row of report 42 is a candidate before paging.
            string statement =
                @"
EXECUTE AS USER = [WebAPI].[RemoteUser](@identity);
                
SELECT   
    [dbo].[fdrpor].[ordnum] [OrderNumber],
    [dbo].[fdrpor].[recnum] [RecordNumber],
    [dbo].[fdrpor].[ordtyp] [OrderType],
    [dbo].[fdrpor].[dscrpt] [Description],
    [dbo].[fdrpor].[ntetxt] [Notes],
    [dbo].[fdrpor].[usrdf1] [UserDefined]
FROM
    [dbo].[fdrpor]
WHERE
    [dbo].[fdrpor].[recnum] = @fieldReportId
";

            // The async lambda adapts ConstructorOrder to the mapper shape the base method expects
            // and carries this call's cancellation token into each row's reads.
            return GetManyAsync<Order>(statement, companyName, identity, correlationId, skip, take, sortfield, ascending, parameters, async (SqlDataReader reader, Dictionary<string, int> columnordinals) => { return await ConstructorOrder(reader, columnordinals, cancellationtoken).ConfigureAwait(false); }, cancellationtoken);
        }


        /// <summary>
        /// Each ordinal lookup uses nameof on an Order property. Renaming a property without also
        /// renaming its SQL alias makes the dictionary indexer throw KeyNotFoundException. A NULL
        /// in any column makes its typed read fail.
        /// </summary>
        private async Task<Order> ConstructorOrder(SqlDataReader reader, Dictionary<string, int> columnOrdinals, CancellationToken cancellationToken)
        {
            // Read and assign the Order number value from the SQL Server reader result.                              
            string orderNumber = await reader.GetFieldValueAsync<string>(columnOrdinals[nameof(Order.OrderNumber)], cancellationToken).ConfigureAwait(false);

            // Read and assign the Order type value from the SQL Server reader result.                           
            string orderType = await reader.GetFieldValueAsync<string>(columnOrdinals[nameof(Order.OrderType)], cancellationToken).ConfigureAwait(false);

            // Read and assign the Order Description value from the SQL Server reader result.                             
            string description = await reader.GetFieldValueAsync<string>(columnOrdinals[nameof(Order.Description)], cancellationToken).ConfigureAwait(false);

            // Read and assign the Order notes value from the SQL Server reader result.                              
            string notes = await reader.GetFieldValueAsync<string>(columnOrdinals[nameof(Order.Notes)], cancellationToken).ConfigureAwait(false);

            // Read and assign the Order UserDefined value from the SQL Server reader result.                        
            string userDefined = await reader.GetFieldValueAsync<string>(columnOrdinals[nameof(Order.UserDefined)], cancellationToken).ConfigureAwait(false);
            
            // Read and assign the Order recordnumber value from the SQL Server reader result.                        
            long recordnumber = await reader.GetFieldValueAsync<long>(columnOrdinals[nameof(Order.RecordNumber)], cancellationToken).ConfigureAwait(false);

            // The constructor takes description before orderType and userDefined before notes,
            // which differs from the read order above. All five are strings, so a swap would still
            // compile; keep this order in step with Order's constructor.
            Order order = new Order(orderNumber, description, orderType, userDefined, notes, recordnumber);

            return order;
        }
    }
}
