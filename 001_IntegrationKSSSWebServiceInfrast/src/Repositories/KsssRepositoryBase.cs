namespace IntegrationKSSS.WebService.Infrastructure.Repositories;

public abstract class KsssRepositoryBase
{
}
