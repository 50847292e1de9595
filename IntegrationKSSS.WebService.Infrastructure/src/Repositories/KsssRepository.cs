/*
 * Turns a flat dictionary into one RNDT_SP row, one RNDT_SP_IC row for each key starting with "i",
 * and RNDT_SP_II rows parsed from the matching "table_" entry. Nothing reaches the database until
 * the single SaveChangesAsync call. An exception from a missing key or a failed number conversion
 * therefore writes no rows; it is logged and rethrown. On success the method returns an empty
 * string.
 */
using IntegrationKSSS.WebService.Infrastructure.Data;
using IntegrationKSSS.WebService.Infrastructure.Models;
using NLog;
using System.Data;

namespace IntegrationKSSS.WebService.Infrastructure.Repositories
{
    public class KsssRepository : KsssRepositoryBase, IKsssRepository
    {
        public async Task<string> WriteKsssData(Dictionary<string, string> ksssDictionary)
        {
            ILogger logger = LogManager.GetCurrentClassLogger();
            using (var rndtContext = new LorriVioDbContext())
            {
                try
                {
                    // A missing key throws KeyNotFoundException and non-numeric text throws
                    // FormatException; both reach the catch block below.
                    decimal ssDev = Convert.ToDecimal(ksssDictionary["ss_dev"]);

                    var specification = new RndtSp
                    {
                        SP = Convert.ToInt32(ksssDictionary["sp_record_id"]),
                        SP_VERSION = Convert.ToInt32(ksssDictionary["sp_record_version"]),
                        DESCRIPTION = ksssDictionary["sp_description"],
                        SS = ssDev,
                        ALLOW_MODIFY = '1',
                        ACTIVE = '1',
                        LAST_COMMENT = ksssDictionary["sp_last_comments"]
                    };
                    // SP and SP_VERSION go through Convert.ToInt32, so text such as "12.5" fails
                    // to parse even though the properties are decimal.
                    decimal specificationId = specification.SP;

                    rndtContext.RndtSp.Add(specification);

                    // The filter is case-sensitive, so keys starting with "I" are not treated as
                    // cards.
                    foreach (var item in ksssDictionary.Where(w => w.Key.StartsWith("i")))
                    {
                        string nameInfoCard = item.Key;
                        // IC and ICNODE both come from GetHashCode of the key with leading
                        // StartString characters trimmed. IP_VERSION is read from "at" plus the
                        // three characters at positions 2 to 4 of the key, e.g. key "ic123x" looks
                        // up "at123", and defaults to 1 when that key is absent. Card keys
                        // therefore need at least five characters.
                        var infoCardKsss = new RndtSpIc
                        {
                            SP = specificationId,
                            SP_VERSION = specification.SP_VERSION,
                            IC = GetHashCode(nameInfoCard.TrimStart(StartString)),
                            IC_SHORT_DESC = nameInfoCard,
                            ICNODE = GetHashCode(nameInfoCard.TrimStart(StartString)),
                            IP_VERSION = ksssDictionary.ContainsKey("at" + nameInfoCard.Substring(2, 3)) ? Convert.ToInt32(ksssDictionary["at" + nameInfoCard.Substring(2, 3)]) : 1,
                            SS = ssDev
                        };                        
                        rndtContext.Add(infoCardKsss);

                        // Every card needs a "table_" entry or the indexer throws; an empty or
                        // whitespace value means the card has no items.
                        var infoElements = ksssDictionary["table_" + nameInfoCard.TrimStart(StartString)];
                        if (!string.IsNullOrWhiteSpace(infoElements))
                        {
                            // Items are separated by "$$" and each item is "name&&value", e.g.
                            // "a&&1$$b&&2" gives a=1 and b=2. A part with no "&&", or with more
                            // than one, is skipped.
                            foreach (var infoElementPart in infoElements.Split("$$"))
                            {
                                string[] keyValue = infoElementPart.Split("&&");
                                if (keyValue.Length == 2)
                                {
                                    string infoElement = keyValue[0];
                                    string infoElementValue = keyValue[1];
                                    var infoElementKsss = new RndtSpIi
                                    {
                                        SP = specificationId,
                                        SP_VERSION = specification.SP_VERSION,
                                        IC = infoCardKsss.IC,
                                        ICNODE = infoCardKsss.ICNODE,
                                        II = GetHashCode(infoElement),
                                        II_SHORT_DESC = infoElement,
                                        IINODE = GetHashCode(infoElement),
                                        IE_VERSION = null,
                                        IIVALUE = infoElementValue,
                                        SS = ssDev
                                    };
                                    rndtContext.Add(infoElementKsss);
                                }
                            }
                        }
                    }
                    // A single SaveChangesAsync call writes the header, the cards and the items
                    // together.
                    await rndtContext.SaveChangesAsync();

                    return string.Empty;
                }
                catch (Exception ex)
                {
                    // Logs only the message; "throw;" passes the original exception and stack
                    // trace on to the caller.
                    logger.Error(ex.Message);
                    throw;
                }
            }
        }
    }
}
