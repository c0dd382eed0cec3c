-- User functions the pages call as dbo.F(...) (the stand-in drops "dbo."), in public so both catalogs find them.

-- next working day (Monday to Friday) after a date: the ETA at the border of a shipment sent that day
-- (the invoice number is part of the signature the pages call; the date alone decides)
CREATE OR REPLACE FUNCTION public.siguientediahabil(fecha timestamp, invoice varchar)
RETURNS timestamp LANGUAGE sql STABLE AS $$
  SELECT date_trunc('day', fecha) + CASE extract(isodow FROM fecha)
    WHEN 5 THEN interval '3 day' WHEN 6 THEN interval '2 day' ELSE interval '1 day' END
$$;

-- dealer ETA: customs release date plus the dealer's transit time in days (cliente.TransitTime, the
-- same addition the bike reports make) in the catalog the caller is on
CREATE OR REPLACE FUNCTION public.etadealer(dealer int, customsreleasedate timestamp)
RETURNS timestamp LANGUAGE plpgsql STABLE AS $$
BEGIN
  RETURN customsreleasedate + coalesce((SELECT c.transittime FROM cliente c WHERE c.numerocliente = dealer LIMIT 1), 0) * interval '1 day';
END $$;
