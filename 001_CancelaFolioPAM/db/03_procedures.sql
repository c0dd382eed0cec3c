-- Stored procedures the pages call, as functions of the catalog they are called on (parameters $1, $2 ... in
-- the order the callers pass them; a column of the same name would win over a parameter name in SQL bodies).

-- ================= Cydevex
SET search_path = cydevex, public;

-- bike detail by VIN (DetalleBike, CapturaTijuana); dates as CONVERT style 7 text; NULL where no table holds the value
CREATE FUNCTION sp_webhddetallevin(vin varchar)
RETURNS TABLE ("Tagged Dealer" varchar, "Ordering Dealer" varchar, "Model" varchar, "Color" varchar, "Wheel" varchar,
  "Security System" varchar, "VIN" varchar, "FO#" varchar, "Family" varchar, "Status" varchar, "Year" int,
  "HDMCtoHDMInvoice#" varchar, "Invoice Date" text, "Bike Value (USD)" numeric, "Invoice Due Date" text,
  "Bike Status" int, "Forwarder Control Number" varchar, "Pedimento #" varchar, "Forwarder Location" varchar,
  "Importing dealer" varchar, "Mexican Freight Bill" varchar, "Planned Build Date" text,
  "Date received at border" text, "Status received at border" varchar, "Comments received at border" varchar,
  "Date Crossed into Mexico" text, "Customs Realease Date" text, "Date Shipped from mexican border" text,
  "Status Shipped from mexican border" varchar, "Comments Shipped from mexican border" varchar,
  "Date Received by dealer" text, "Status Received by dealer" varchar, "Comments Received By Dealer" varchar,
  "Date Sold by dealer" text, "Status Sold by dealer" varchar, "Comments Selling" varchar, "NumDealer" int)
LANGUAGE sql STABLE SET search_path = cydevex, public AS $$
  SELECT ct.razonsocial, co.razonsocial, p.descripcion, ad.color, ad.wheel, ad.securitysystem, ad.serie, ad."fo#",
    f.descripcion, a.status, ad.model, a.numerodocumento, to_char(a.invoicedate, 'Mon DD, YY'), dhd.bikevalue, NULL,
    ad.bikestatus, a.controlfh, dhd.pedimentonumber, NULL, ci.razonsocial, dhd.mexicanfreightbill,
    to_char(ad.plannedbuilddate, 'Mon DD, YY'),
    to_char(coalesce(e.fllegada, a.datereceivedinwarehouse), 'Mon DD, YY'), NULL, NULL,
    to_char(dhd.datecrossedintomexico, 'Mon DD, YY'), to_char(dhd.customsreleasedate, 'Mon DD, YY'),
    to_char(dhd.dateshippedformmexicanborder, 'Mon DD, YY'),
    ad.statusshippedfrommexicanborder, ad.commentsshippedfrommexicanborder,
    to_char(ad.datereceivedbydealer, 'Mon DD, YY'), ad.statusreceivedbydealer, ad.commentsreceivedbydealer,
    to_char(ad.dateselling, 'Mon DD, YY'), CASE WHEN ad.dateselling IS NOT NULL THEN 'Sold' END, ad.commentsselling,
    a.orderingdealer
  FROM asndetalle ad
  JOIN asn a ON a.añoasn = ad.añoasn AND a.folioasn = ad.folioasn
  LEFT JOIN producto p ON p.producto = ad.producto
  LEFT JOIN familiapt f ON f.familiapt = p.familiapt
  LEFT JOIN cliente co ON co.numerocliente = a.orderingdealer
  LEFT JOIN cliente ct ON ct.numerocliente = a.taggeddealer
  LEFT JOIN datosexternoshd dhd ON dhd.vin = ad.serie
  LEFT JOIN cliente ci ON ci.numerocliente = dhd.nodealer
  LEFT JOIN LATERAL (SELECT en.fllegada FROM existenciaserielote esl
      JOIN detalleentrada de ON de.almacen = esl.almacen AND de.producto = esl.producto AND de.consecutivo = esl.consecutivo
      JOIN entrada en ON en.almacen = de.almacen AND en.añoept = de.añoept AND en.entradapt = de.entradapt
      WHERE esl.serie = ad.serie AND esl.producto = ad.producto LIMIT 1) e ON true
  WHERE ad.serie = $1
  ORDER BY a.añoasn DESC, a.folioasn DESC
$$;

-- bikes of the dealer's pedimento received (ReceiveMotosDealer): in transit (3) -> delivered to the dealer (4)
CREATE FUNCTION spmarcamotoreceivedbydealer(pedimento varchar, dealer varchar) RETURNS void
LANGUAGE sql SET search_path = cydevex, public AS $$
  UPDATE asndetalle ad SET bikestatus = 4, datereceivedbydealer = localtimestamp(3)
  FROM asn a
  WHERE a.añoasn = ad.añoasn AND a.folioasn = ad.folioasn AND ad.bikestatus = 3
    AND a.numerodocumento IN (SELECT asp.invoicenumber FROM hdpam.asppam asp WHERE asp.pedimento = $1 AND asp.orderingdealer = $2)
$$;

-- a dealer's web request for a bike in stock (WebForm4): pending pedido (origen W) that reserves the bike;
-- the item (the model shown in the grid) is not needed, the VIN names the bike
CREATE FUNCTION sp_webhdsubepedidos(dealer varchar, vin varchar, item varchar) RETURNS void
LANGUAGE plpgsql SET search_path = cydevex, public AS $$
DECLARE
  cli int; e record; n int; y int := extract(year FROM localtimestamp);
BEGIN
  SELECT c.cliente INTO cli FROM cliente c WHERE c.numerocliente::text = $1 LIMIT 1;
  SELECT coalesce(max(p.pedido), 0) + 1 INTO n FROM pedido p WHERE p.empresa = 1 AND p.añoped = y;
  INSERT INTO pedido (empresa, pedido, añoped, cliente, clientepedido, pedidocliente, origen, status, scaneado)
    VALUES (1, n, y, cli, cli, $2, 'W', 'PENDIENTE', 'N');
  SELECT esl.almacen, esl.producto, esl.consecutivo INTO e FROM existenciaserielote esl
    WHERE esl.serie = $2 AND esl.cantidad > 0 LIMIT 1;
  IF FOUND THEN
    INSERT INTO detallepedido (empresa, pedido, añoped, producto) VALUES (1, n, y, e.producto);
    INSERT INTO pedidoapartadopt (empresa, pedido, añoped, almacen, producto, consecutivo) VALUES (1, n, y, e.almacen, e.producto, e.consecutivo);
    INSERT INTO apartadopt (almacen, producto, consecutivo) VALUES (e.almacen, e.producto, e.consecutivo);
  END IF;
END $$;

-- request not approved (ApproveRequest): the pending web pedido of the VIN goes, with its reservation
CREATE FUNCTION spborrapedido(serie varchar) RETURNS void
LANGUAGE sql SET search_path = cydevex, public AS $$
  DELETE FROM apartadopt ap USING pedidoapartadopt pa, pedido pe
    WHERE pe.pedidocliente = $1 AND pe.status = 'PENDIENTE' AND pe.origen = 'W'
      AND pa.empresa = pe.empresa AND pa.pedido = pe.pedido AND pa.añoped = pe.añoped
      AND ap.almacen = pa.almacen AND ap.producto = pa.producto AND ap.consecutivo = pa.consecutivo;
  DELETE FROM pedidoapartadopt pa USING pedido pe
    WHERE pe.pedidocliente = $1 AND pe.status = 'PENDIENTE' AND pe.origen = 'W'
      AND pa.empresa = pe.empresa AND pa.pedido = pe.pedido AND pa.añoped = pe.añoped;
  DELETE FROM detallepedido dp USING pedido pe
    WHERE pe.pedidocliente = $1 AND pe.status = 'PENDIENTE' AND pe.origen = 'W'
      AND dp.empresa = pe.empresa AND dp.pedido = pe.pedido AND dp.añoped = pe.añoped;
  DELETE FROM pedido pe WHERE pe.pedidocliente = $1 AND pe.status = 'PENDIENTE' AND pe.origen = 'W';
$$;

-- import program (ProgramaImportacion): the bikes chosen in BikesReadyToImportTemp that are in stock and not yet
-- on a pick list go on a new warehouse pick list (salida, status PENDIENTE), one per warehouse
CREATE FUNCTION spcreapicklisthd() RETURNS void
LANGUAGE plpgsql SET search_path = cydevex, public AS $$
DECLARE
  w int; n int; y int := extract(year FROM localtimestamp);
BEGIN
  CREATE TEMP TABLE picklist AS
    SELECT DISTINCT esl.almacen, esl.producto, esl.consecutivo
    FROM bikesreadytoimporttemp br JOIN existenciaserielote esl ON esl.serie = br.vin AND esl.cantidad > 0
    WHERE NOT EXISTS (SELECT 1 FROM detallesalida ds JOIN salida s ON s.almacen = ds.almacen AND s.añospt = ds.añospt AND s.salidapt = ds.salidapt
      WHERE ds.almacen = esl.almacen AND ds.producto = esl.producto AND ds.consecutivo = esl.consecutivo AND s.status <> 'CANCELADO');
  FOR w IN SELECT DISTINCT pl.almacen FROM picklist pl LOOP
    SELECT coalesce(max(s.salidapt), 0) + 1 INTO n FROM salida s WHERE s.almacen = w AND s.añospt = y;
    INSERT INTO salida (almacen, añospt, salidapt, status) VALUES (w, y, n, 'PENDIENTE');
    INSERT INTO detallesalida (almacen, añospt, salidapt, producto, consecutivo)
      SELECT w, y, n, pl.producto, pl.consecutivo FROM picklist pl WHERE pl.almacen = w;
  END LOOP;
  DROP TABLE picklist;
END $$;

-- Bcc of the import program mail: the importer's (hdmc) and the warehouse's (3pl) users with an e-mail
CREATE FUNCTION spcorreosbikestoimportldo() RETURNS TABLE ("Email" varchar)
LANGUAGE sql STABLE SET search_path = cydevex, public AS $$
  SELECT DISTINCT u.useremail FROM usuariosweb u
  WHERE u.perfil IN ('hdmc', '3pl') AND coalesce(u.useremail, '') <> '' AND coalesce(u.bloqueado, 'N') <> 'S'
$$;

-- ================= HDPAM
SET search_path = hdpam, public;

-- the columns DetallePAM reads, of both part-detail procedures
CREATE TYPE detallepam AS ("Ordering Dealer" varchar, "Model" int, "Profit Center" varchar, "Product Group" varchar,
  "Sales Class" varchar, "Description" varchar, "HDMCtoHDMInvoice#" varchar, "Invoice Date" text, "Unit Price" numeric,
  "Invoice Line Number" int, "Order Number" varchar, "Customer PO Number" varchar, "Forwarder Control Number" varchar,
  "Invoice Due Date" text, "Bike Status" int, "Pedimento #" varchar, "Importing dealer" varchar,
  "Mexican Freight Bill" varchar, "NumDealer" int, "Value of Merchandise Imported" numeric, "DTA" numeric,
  "Import Duty" numeric, "IVA" numeric);

-- part detail by part number and HDMC invoice (DetallePAM); NULL where no table holds the value
CREATE FUNCTION sp_webhddetallepam(partnumber varchar, invoicenumber varchar)
RETURNS SETOF detallepam
LANGUAGE sql STABLE SET search_path = hdpam, public AS $$
  SELECT co.razonsocial, ad.model, pd.prftcntr, pd.prdgrp, pd.slscls,
    coalesce((SELECT ip.descripcion FROM idiomaproducto ip WHERE ip.producto = p.producto LIMIT 1), p.descripcion),
    a.numerodocumento, to_char(a.invoicedate, 'Mon DD, YY'), ad.uniteprice, ad.invoicelinenum, ad.ordernumber,
    ad.customerponumber, a.controlfh, NULL, ad.pamstatus, asp.pedimento, ci.razonsocial, NULL, a.orderingdealer,
    ad.totalvalueofline, NULL::numeric, NULL::numeric, NULL::numeric
  FROM asndetalle ad
  JOIN asn a ON a.añoasn = ad.añoasn AND a.folioasn = ad.folioasn
  JOIN producto p ON p.producto = ad.producto
  LEFT JOIN cliente co ON co.numerocliente = a.orderingdealer
  LEFT JOIN LATERAL (SELECT * FROM partd WHERE partd.itmid = p.claveproducto LIMIT 1) pd ON true
  LEFT JOIN LATERAL (SELECT * FROM asppam x WHERE x.invoicenumber = a.numerodocumento AND x.partno = p.claveproducto LIMIT 1) asp ON true
  LEFT JOIN cliente ci ON ci.numerocliente::text = asp.orderingdealer::text
  WHERE p.claveproducto = $1 AND a.numerodocumento = $2
  ORDER BY ad.invoicelinenum
$$;

-- the same for the split lines prior to 2010 (CISplit2010Agrupada / Split2010Backup)
CREATE FUNCTION sp_webhddetallepam2(partnumber varchar, invoicenumber varchar)
RETURNS SETOF detallepam
LANGUAGE sql STABLE SET search_path = hdpam, public AS $$
  SELECT ci.dealer, NULL::int, pd.prftcntr, pd.prdgrp, pd.slscls,
    (SELECT p.descripcion FROM producto p WHERE p.claveproducto = ci.partno LIMIT 1),
    ci.invoice, NULL, NULL::numeric, NULL::int, NULL, NULL, NULL, NULL, NULL::int, NULL, NULL, NULL, c.numerocliente,
    NULL::numeric, NULL::numeric, NULL::numeric, NULL::numeric
  FROM cisplit2010agrupada ci
  LEFT JOIN cliente c ON c.razonsocial = ci.dealer
  LEFT JOIN LATERAL (SELECT * FROM partd WHERE partd.itmid = ci.partno LIMIT 1) pd ON true
  WHERE ci.partno = $1 AND ci.invoice = $2
$$;

-- proof of delivery (ReceivePAMDealer): the ASN lines of the pedimento's parts, in transit to the dealer (5),
-- become delivered to the dealer (6)
CREATE FUNCTION spmarcapamreceivedbydealer(pedimento varchar, dealer varchar) RETURNS void
LANGUAGE sql SET search_path = hdpam, public AS $$
  UPDATE asndetalle ad SET pamstatus = 6, datereceivedbydealer = localtimestamp(3)
  FROM asn a, producto p, asppam asp
  WHERE a.añoasn = ad.añoasn AND a.folioasn = ad.folioasn AND p.producto = ad.producto
    AND asp.invoicenumber = a.numerodocumento AND asp.partno = p.claveproducto
    AND asp.pedimento = $1 AND asp.orderingdealer = $2 AND ad.pamstatus = 5
$$;

-- cancel a delivery (CancelaFolioPAM): undoes spMarcaPAMReceivedByDealer and the receipt data, so the pedimento
-- is "PAM in transit to dealer" again and can be received anew
CREATE FUNCTION spcancelaentregapam(pedimento varchar, dealer varchar) RETURNS void
LANGUAGE sql SET search_path = hdpam, public AS $$
  UPDATE asndetalle ad SET pamstatus = 5, datereceivedbydealer = NULL
  FROM asn a, producto p, asppam asp
  WHERE a.añoasn = ad.añoasn AND a.folioasn = ad.folioasn AND p.producto = ad.producto
    AND asp.invoicenumber = a.numerodocumento AND asp.partno = p.claveproducto
    AND asp.pedimento = $1 AND asp.orderingdealer = $2 AND ad.pamstatus = 6;
  UPDATE asppam SET frecibodealer = NULL, namereceivedatdealer = NULL, pod = NULL,
    quantityreceivedatdealer = NULL, cantidaddañada = NULL
  WHERE asppam.pedimento = $1 AND asppam.orderingdealer = $2;
$$;
