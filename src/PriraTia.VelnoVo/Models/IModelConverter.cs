/*
 * Contract for converting an entity of one type into a model type.
 */
namespace PriraTia.VelnoVo.Models
{
    public interface IModelConverter<TEntity, TModel>
    {
        TModel ConvertToModel(TEntity entity);
    }
}
