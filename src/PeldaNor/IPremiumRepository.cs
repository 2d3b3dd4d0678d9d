/*
 * Looks up premium products by string id, or lists all of them.
 */
using System.Collections.Generic;

namespace PeldaNor {
    public interface IPremiumRepository {
        IPremiumProduct GetProduct(string id);

        List<IPremiumProduct> GetProducts();
    }
}
